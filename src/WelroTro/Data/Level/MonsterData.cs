/*
 * Loads Monsters_Data.csv into a lazily created singleton list of MosterData and finds monsters by
 * ID. Each row holds ID, HP, icon and skill type, followed by the germ, virus, interval and
 * skill-number columns, where an empty value reads as 0. Two optional trailing columns give the
 * skill icon ID and a base score that defaults to 1000.
 */
using UnityEngine;
using System.Collections;



namespace WelroTro.Data.Level
{
	/// <summary>
	/// 关卡怪物信息，用于战斗的时候,怪物技能等信息
	/// </summary>
	public class MosterData{	
		
		//怪物图标ID
		public int ID;
		
		//血量
		public int HP;
		
		//图标ID
		public int mosterIcon;
		
		
		//奖励病菌 数值
		public int rewardGerms;
		
		//奖励病毒 数值
		public int rewardVirus;
		
		//基础分
		public int baseScore;

		//技能描述
		public string skillType;
		
		//技能数量 如果是普通攻击，这就是普通攻击数值
		public int skillNumber;
		
		//多少秒发动技能
		public int interval;

		//技能图标ID
		public int skillIconId;

		public MosterData(){
			
		}

		/// <summary>
		/// Returns skillIconId, which stays 0 when the row has no ninth column.
		/// </summary>
		public int GetSkillID()
		{
			return skillIconId;
		}

	}


	public class MosterDataList {
		
		public ArrayList mosterList;
		
		private string CSVName = "Monsters_Data.csv";
		
		
		public MosterDataList()
		{
			InitData (WelrotroCSVFile.GetInstance ().LoadFile (CSVName));
		}
		
		private static MosterDataList _instance = null;

		
		//怪物基础数据
		public static MosterDataList GetInstance(){
			
			if (_instance == null) {
				
				_instance = new MosterDataList ();
				
			}
			
			return _instance;
		}

		private void  InitData(string data)
		{
			// When the file is empty, mosterList stays null, and GetMosterForID needs it loaded.
			if (data.Equals(string.Empty)) {
				
				WelrotroLog.Debug("MosterDataList  InitData : Data initialization failed!");
				
				return;
			}
			
			mosterList = new ArrayList ();
			
			data = data.Replace ("\r\n", "\r");
			
			data = data.Replace ("\n", "\r");
			
			MosterData mosterData;
			
			string[] elements = data.Split ('\r');
			
			// Blank lines, such as the one after a trailing newline, are skipped.
			for (int i = 1; i < elements.Length; i++) {
				
				if (elements[i].Equals(string.Empty)) {
					continue;
				}
				
				mosterData = new MosterData();
				
				// Columns 0 to 7 must exist; columns 4 to 7 may be empty and then read as 0.
				string[] contens = elements [i].Split (';');
				
				mosterData.ID = int.Parse(contens[0]);
				
				mosterData.HP = int.Parse(contens[1]);
				
				mosterData.mosterIcon = int.Parse(contens[2]);
			
				mosterData.skillType = contens[3] ;


				
				if (contens[4].Equals(string.Empty)) {
					mosterData.rewardGerms = 0;
				}else {
					mosterData.rewardGerms = int.Parse(contens[4]);
				}

				if (contens[5].Equals(string.Empty)) {
					mosterData.rewardVirus = 0;
				}else {
					mosterData.rewardVirus = int.Parse(contens[5]);
				}
				
				if (contens[6].Equals(string.Empty)) {
					mosterData.interval = 0;
				}else {
					mosterData.interval = int.Parse(contens[6]);
				}
				
				if (contens[7].Equals(string.Empty)) {
					mosterData.skillNumber = 0;
				}else {
					mosterData.skillNumber = int.Parse(contens[7]);
				}
				
				// Read when the row has the ninth column, with or without the tenth.
				if(contens.Length >= 9 && contens[8] != string.Empty) {		
					mosterData.skillIconId = int.Parse(contens[8]);
				}

				//基础分 为空的给默认 1000
				if (contens.Length == 10)
				{
					if(string.Empty.Equals(contens[9]))
					{
						mosterData.baseScore= 1000;
					}
					else
					{
						mosterData.baseScore = int.Parse(contens[9]);
					}
				}
				//数据库老的没有 这一列的，给默认 值
				else
				{
					mosterData.baseScore= 1000;
				}
				
				mosterList.Add(mosterData);
			}
			
			WelrotroLog.Debug("MosterDataList InitData Sucess!");
		}
		
		/// <summary>
		/// 根据ID获取怪物数据。
		/// </summary>
		/// <returns>The monster's data, or null.</returns>
		/// <param name="mosterID">Monster ID.</param>
		public MosterData GetMosterForID(int mosterID)
		{
			MosterData mosterData;
			
			// Returns the first monster with a matching ID, or null.
			for(int i = 0 ; i< mosterList.Count ; i++ )
			{
				mosterData = (MosterData)mosterList[i];
				
				if(mosterData.ID == mosterID)
				{
					return mosterData;
				}
			}
			
			return null;
		}
		
	}
}
