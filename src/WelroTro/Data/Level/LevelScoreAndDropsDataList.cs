/*
 * Reads LevelScoreAndDrops.csv into a lazily created singleton list of LevelScoreAndDropsData, one
 * entry per non-empty row after the header. It offers lookup by level ID and filtering by level
 * type.
 */
using UnityEngine;
using System.Collections;


namespace WelroTro.Data.Level
{
	public class LevelScoreAndDropsDataList
	{
		
		public ArrayList scoreList;
		
		private string CSVName = "LevelScoreAndDrops.csv";

		public LevelScoreAndDropsDataList()
		{
			InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		}
		
		private static LevelScoreAndDropsDataList _instance = null;
		

		//关卡得分和掉落数据
		public static LevelScoreAndDropsDataList GetInstance(){
			
			if (_instance == null) {
				
				_instance = new LevelScoreAndDropsDataList ();
				
			}
			
			return _instance;
		}

		
		private void  InitData(string data)
		{
			// When the file is empty, scoreList stays null, so the lookup methods need a
			// successful load first.
			if (data.Equals(string.Empty)) {
				
				WelrotroLog.Debug("LevelScoreAndDrops show DataList  InitData : Data initialization failed!");
				
				return;
			}
			
			scoreList = new ArrayList ();
			
			data = data.Replace ("\r\n", "\r");
			
			data = data.Replace ("\n", "\r");
			
			LevelScoreAndDropsData level;
			
			string[] elements = data.Split ('\r');
			
			for (int i = 1; i < elements.Length; i++) {
				if(elements[i] == string.Empty)
				{
					continue;
				}
				
				level = new LevelScoreAndDropsData();
				
				// Each row needs 17 ';'-separated columns (0 to 16); a shorter row throws.
				string[] contens = elements [i].Split (';');
				
				level.levelId = int.Parse(contens[0]);
				
				int type = int.Parse(contens[1]);
				// A type other than 1 or 2 leaves levelType at its default of 0, which matches
				// neither filter in GetLevelByType.
				if(type == 1)
				{
					level.levelType = LevelScoreAndDropsData.LevelType.Type_NormalLevel;
				}
				else if( type == 2)
				{
					level.levelType = LevelScoreAndDropsData.LevelType.Type_CopyLevel;
				}
				
				level.maxScore = int.Parse(contens[2]);
				
				level.normalWinEnum = contens[3] ;
				
				level.normalWinEnumRewardsCount = contens[4] ;
				
				level.firstThreeStarEnum = contens[5] ;
				
				level.firstThreeStarRewardsCount = contens[6] ;
				
				level.failureEnum = contens[7] ;
				
				level.failureRewardsCount = contens[8] ;
				
				level.battlePreItem = contens[9] ;
				
				level.roleId = int.Parse(contens[10]) ;

				level.caidanhua =  contens[11] ;
				
				level.caidanImage = contens[12] ;

				// Column 13 overwrites the field's default of 5000.
				level.stepSCore = int.Parse(contens[13]);			

				level.addenergy = int.Parse(contens[14]);

				level.ExtrasWinEnum = contens[15];

				level.ExtrasWinEnumRewardsCount = contens[16];

				scoreList.Add(level);
			}
			
			WelrotroLog.Debug("LevelScoreAndDrops show DataList InitData Sucess!");
		}
		

		public LevelScoreAndDropsData GetLevelScoreDataForLevelId(int levelId)
		{
			LevelScoreAndDropsData level;
			
			// Returns the first entry with a matching level ID, or null.
			for(int i = 0 ; i< scoreList.Count ; i++ )
			{
				level = (LevelScoreAndDropsData)scoreList[i];
				
				if(level.levelId == levelId)
				{
					return level;
				}
			}
			
			return null;
		}

		public ArrayList GetLevelByType(LevelScoreAndDropsData.LevelType type){
			
			// Returns a new list each call, but it holds the same entry objects as scoreList.
			ArrayList levelList = new ArrayList();
			
			LevelScoreAndDropsData level;
			
			for(int i = 0 ; i< scoreList.Count ; i++ )
			{
				level = (LevelScoreAndDropsData)scoreList[i];
				
				if(level.levelType == type)
				{
					levelList.Add(level);
				}
			}
			
			return levelList;
		}
		
	}
}
