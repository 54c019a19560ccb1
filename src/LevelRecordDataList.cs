/*
 * Keeps the player's level progress in three saved lists and one list held only in memory, reached
 * through a lazily created singleton whose constructor reloads every saved list from WelrotroSave.
 * Each saved list is stored as a single string: records are joined by ';' and the fields inside a
 * record by ','. The pending lists for normal and copy levels are appended to, saved and passed on
 * to SynchronousDataManager, and the matching success method clears them once a sync completes.
 * The best-record list holds one score and star entry per level and drives both the highest open
 * level and the total star count.
 */
using UnityEngine;
using System.Collections;
using WelroTro;

public class LevelRecordDataList
{

	/// <summary>
	/// One LevelRecordData per level holding its best score and stars, saved under
	/// LEVELBASTRECORD_DATA_SAVED; GetMaxOpenLevel reads its last entry, so insertion order
	/// matters.
	/// </summary>
	public ArrayList LevelBestRecordList = new ArrayList();
	/// <summary>
	/// HttpPassLevelData entries still waiting to be synced; they stay here and in storage until
	/// SynchronousSuccess clears them.
	/// </summary>
	public ArrayList LevelRecordList = new ArrayList();
	/// <summary>
	/// HttpCopyLevelData entries for copy levels still waiting to be synced;
	/// CopyLevelSynchronousSuccess clears them.
	/// </summary>
	public ArrayList CopyLevelRecordList = new ArrayList();
	/// <summary>
	/// Copy-level passes kept in memory only; no method here saves or loads this list, and it feeds
	/// GetCopyPassMaxLevel alongside CopyLevelRecordList.
	/// </summary>
	public ArrayList CopyLevelPassList = new ArrayList();

	public LevelRecordDataList()
	{
		// The three loaders read separate keys and fill separate lists, so their relative order
		// has no effect.
		InitLevelRecordData();
		InitLevelBestRecordData();
		InitCopyLevelRecordData();
	}

	private static LevelRecordDataList _instance = null;

	public static LevelRecordDataList GetInstance()
	{
		if (_instance == null) {
			_instance = new LevelRecordDataList ();
		}
		return _instance;
	}
	


	/*********以下为玩家闯关纪录相关记录,用于同步，每次同步清空*************/
	
	//读取数据并初始化
	private void InitLevelRecordData()
	{
		string data = WelrotroSave.GetString ("LEVELRECORD_DATA_SAVED");

		if (data == null || data.Equals(string.Empty)) {
			return;
		}

		// Records come in three lengths: 4 fields (ID, star, score, win status), 7 adding the
		// gold, germs and virus rewards, and 9 adding energy and refill time. For example
		// "5,3,12000,1" gives level 5, 3 stars, score 12000, win status 1, with the reward fields
		// left at their defaults.
		string[] records = data.Split (';');


		for (int i = 0; i < records.Length; i++) {

			try{

				// Star comes before score here, the same order SaveLevelRecordData writes.
				string[] fields = records [i].Split (',');
				
				HttpPassLevelData levelRecord = new HttpPassLevelData ();
				levelRecord.levelID = int.Parse (fields [0]);
				levelRecord.levelStar = int.Parse (fields [1]);
				levelRecord.levelScore = int.Parse (fields [2]);
				levelRecord.winStatus = int.Parse(fields[3]);

				if(fields.Length > 4){
					levelRecord.rewardGold = int.Parse(fields[4]);
					levelRecord.rewardGerms = int.Parse(fields[5]);
					levelRecord.rewardVirus = int.Parse(fields[6]);
				}

				if(fields.Length > 7){
					levelRecord.energyNum = int.Parse(fields[7]);
					levelRecord.refillTime = fields[8];
				}

				LevelRecordList.Add (levelRecord);
			
			}catch(System.Exception e){

				// A record that fails to parse is logged and dropped; the records before and after
				// it still load.
				Debug.Log("=======error=========="+e.ToString());
				continue;
			}
					
		}		
	}

	//读取数据并初始化
	private void InitCopyLevelRecordData()
	{
		string data = WelrotroSave.GetString ("COPY_LEVELRECORD_DATA_SAVED");

		Debug.Log ("===========xxxxxxxxxxxxxxxxx============="+data);

		if (data == null || data.Equals(string.Empty)) {
			return;
		}

		string[] records = data.Split (';');


		for (int i = 0; i < records.Length; i++) {

			try{
				
				// Each record holds level ID, win status and a reward string; the reward is kept
				// as text and not parsed.
				string[] fields = records [i].Split (',');
				
				HttpCopyLevelData levelRecord = new HttpCopyLevelData ();
				levelRecord.levelID = int.Parse (fields [0]);
				levelRecord.winStatus = int.Parse (fields [1]);
				levelRecord.reward = fields [2];

				CopyLevelRecordList.Add (levelRecord);
				
			}catch(System.Exception e){
				
				Debug.Log("=======error=========="+e.ToString());
				continue;
			}
			
		}		
	}

	/// <summary>
	/// 初始化本地的最高分纪录，用于保存关卡最高纪录。
	/// </summary>
	private void  InitLevelBestRecordData()
	{
		string data = WelrotroSave.GetString ("LEVELBASTRECORD_DATA_SAVED");
		
		if (data == null || data.Equals(string.Empty)) {
			return;
		}
		
		string[] records = data.Split (';');
		
		for (int i = 0; i < records.Length; i++) {
			
			// Each record is "levelID,star,score", as written by SaveLevelBestRecordData.
			string[] fields = records [i].Split (',');
			
			LevelRecordData levelRecord = new LevelRecordData ();
			levelRecord.LevelID = int.Parse (fields [0]);
			levelRecord.LevelStar = int.Parse (fields [1]);
			levelRecord.Score = int.Parse (fields [2]);

			LevelBestRecordList.Add (levelRecord);
		}	
	}

	/// <summary>
	/// 从同步中设置闯关数据。
	/// </summary>
	/// <param name="_levelID">Level I.</param>
	/// <param name="_score">Score.</param>
	/// <param name="_star">Star.</param>
	public void SetLevelBestRecordDataFromSynchronous(int _levelID,int _score,int _star)
	{
		// Values from a sync overwrite the stored score and stars outright, unlike
		// AddLevelBestRecordData which keeps the maxima. Nothing is saved here, so the caller must
		// call SaveLevelBestRecordData afterwards.
		LevelRecordData levelRecord = GetBestRecordDataByLevelID (_levelID);
		
		if (levelRecord == null) {
			var levelData = new LevelRecordData(_levelID,_score,_star);
			
			// New levels are appended, so synced records must arrive in ascending level order for
			// GetMaxOpenLevel to stay right.
			LevelBestRecordList.Add (levelData);
		} else {
			levelRecord.Score = _score;
			levelRecord.LevelStar = _star;
		}

	}

	/// <summary>
	/// 添加闯关通关纪录
	/// </summary>
	/// <param name="_levelID">Level I.</param>
	/// <param name="_score">Score.</param>
	/// <param name="_star">Star.</param>
	public void AddLevelBestRecordData(int _levelID, int _score, int _star)
	{
		// Computed before the list changes, because adding this level's record raises
		// GetMaxOpenLevel. Example: the list ends at level 7, so the highest open level is 8;
		// finishing level 8 sets the flag, and afterwards the highest open level is 9.
		bool isMaxLevel = false;
		if (_levelID == GetMaxOpenLevel()) {
			isMaxLevel = true;
		}
		LevelRecordData levelRecord = GetBestRecordDataByLevelID (_levelID);
		
		if (levelRecord == null) {
			var levelData = new LevelRecordData(_levelID,_score,_star);
			
			LevelBestRecordList.Add (levelData);
		} else {
			// Score and stars are raised independently: a stored (900, 3 stars) given (1200, 2
			// stars) becomes (1200, 3 stars).
			if (levelRecord.Score < _score) {
				levelRecord.Score = _score;
			}
			if (levelRecord.LevelStar < _star) {
				levelRecord.LevelStar = _star;
			}			
		}

		// Saved before the scene and guide hooks run, so they see the updated record both in
		// memory and in storage.
		SaveLevelBestRecordData ();

		ChangeScene.ChangeLevelData(_levelID);


		if (isMaxLevel) {
			GuideDataManager.instance.CheckGuideWithCompleteMaxLevel(_levelID);
		}
	}

	//保存本地的最佳纪录
	public void SaveLevelBestRecordData()
	{
		// Builds "id,star,score" records joined by ';' with no trailing separator; an empty list
		// writes an empty string, which the loader treats as no data.
		string savedData = string.Empty;
		
		for (int i = 0; i < LevelBestRecordList.Count; i++) {
			var levelRecord = (LevelRecordData)LevelBestRecordList[i];
			
			if(i == LevelBestRecordList.Count-1){
				savedData += string.Empty+levelRecord.LevelID+","+levelRecord.LevelStar+","+levelRecord.Score;
			} 
			else
			{
				savedData += string.Empty+levelRecord.LevelID+","+levelRecord.LevelStar+","+levelRecord.Score+";";
			}
		}
		
		WelrotroSave.SetString ("LEVELBASTRECORD_DATA_SAVED", savedData, true);
	}

	/// <summary>
	/// 清空闯关最佳纪录。
	/// </summary>
	public void ClearLevelBestRecordData()
	{
		// Only the in-memory list is cleared; the saved string keeps its old content until
		// SaveLevelBestRecordData runs.
		LevelBestRecordList.Clear();
	}
	
	/// <summary>
	/// 获取开启的关卡Id。
	/// </summary>
	/// <returns>The max open level.</returns>
	public int GetMaxOpenLevel()
	{
		// With no records only level 1 is open.
		if (LevelBestRecordList == null || LevelBestRecordList.Count == 0) {
			return 1;
		}
		// Takes the last entry's level ID plus one, on the assumption that the list is in
		// ascending level order: IDs 1, 2, 3 give 4.
		return ((LevelRecordData)LevelBestRecordList[LevelBestRecordList.Count - 1]).LevelID+1;
	}

	/// <summary>
	/// 获取玩家星星数。
	/// </summary>
	/// <returns>The player star number.</returns>
	public int GetPlayerStarNumber()
	{
		// Sums LevelStar across every best record; for example 3 + 2 + 1 stars gives 6.
		if (LevelBestRecordList == null || LevelBestRecordList.Count == 0) {
			return 0;
		}
		
		LevelRecordData levelRecord = null;
		int sum = 0;
		
		for (int j = 0; j < LevelBestRecordList.Count; j++) {
			
			levelRecord = (LevelRecordData)LevelBestRecordList [j];
			
			sum += levelRecord.LevelStar;
		}
		
		return sum;
	}
	
	/// <summary>
	/// 根据关卡ID获取闯关的纪录。
	/// </summary>
	/// <returns>The best record data by level I.</returns>
	/// <param name="levelID">Level I.</param>
	public LevelRecordData GetBestRecordDataByLevelID(int levelID)
	{
		LevelRecordData levelData = null;
		
		// Linear search that returns the first entry with a matching ID, or null when none
		// matches.
		for (int i = 0; i < LevelBestRecordList.Count; i++) {
			
			levelData = (LevelRecordData)LevelBestRecordList[i];
			
			if(levelData.LevelID == levelID){
				
				return levelData;
				
			}
		}
		
		return null;	
	}





	/*****************以下为新的记录系统用作网络同步**************************/

	/// <summary>
	/// 增加nww的添加关卡统计
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="score">Score.</param>
	/// <param name="star">Star.</param>
	/// <param name="winStatus">Win status.</param>
	/// <param name="reduce">Reduce.</param>
	/// <param name="rewardGold">Reward gold.</param>
	/// <param name="rewardGerms">Reward germs.</param>
	/// <param name="rewardVirus">Reward virus.</param>
	/// <param name="time">Time.</param>
	public void AddLevelRecordData(int levelID,int score, int star,int winStatus,int reduce,int rewardGold,int rewardGerms,int rewardVirus,System.DateTime time)
	{
		// The record goes into the local pending list, is saved, and then also goes to
		// SynchronousDataManager. The local copy is kept until SynchronousSuccess, so a sync that
		// fails still leaves it stored.
		HttpPassLevelData levelRecord = new HttpPassLevelData (levelID, score, star, winStatus, reduce, rewardGold, rewardGerms, rewardVirus, time);
		
		LevelRecordList.Add (levelRecord);

		SaveLevelRecordData ();

		SynchronousDataManager.GetInstance ().AddLevelRecordData (levelID, score, star, winStatus, reduce, rewardGold, rewardGerms, rewardVirus, time);	

	}
	

	
	/// <summary>
	/// 保存关卡数据
	/// </summary>
	public void SaveLevelRecordData()
	{
		string savedData = string.Empty;
		
		for (int i = 0; i < LevelRecordList.Count; i++) {
			var levelRecord = (HttpPassLevelData)LevelRecordList[i];

			if(i == LevelRecordList.Count-1){
				// All nine fields are always written, so the reload takes its longest branch and
				// restores energy and refill time as well.
				savedData += string.Empty+levelRecord.levelID+","+levelRecord.levelStar+","+levelRecord.levelScore+","+levelRecord.winStatus+"," +levelRecord.rewardGold+","+levelRecord.rewardGerms+","+levelRecord.rewardVirus + "," + levelRecord.energyNum + "," + levelRecord.refillTime;
			} 
			else
			{
				savedData += string.Empty+levelRecord.levelID+","+levelRecord.levelStar+","+levelRecord.levelScore+","+levelRecord.winStatus+"," +levelRecord.rewardGold+","+levelRecord.rewardGerms+","+levelRecord.rewardVirus + "," + levelRecord.energyNum + "," + levelRecord.refillTime+";";
			}
		}

		WelrotroSave.SetString ("LEVELRECORD_DATA_SAVED", savedData, true);

		// Every save of the pending list also saves the guide data locally, including the save run
		// by SynchronousSuccess.
		GuideDataManager.instance.SaveGuideDataToLocal ();
	}



	/*****************以下为副本闯关新的记录系统用作网络同步**************************/
	
	/// <summary>
	/// 增加nww的添加关卡统计
	/// </summary>
	/// <param name="levelID">Level I.</param>
	/// <param name="winStatus">Win status.</param>
	/// <param name="reward">Reward.</param>
	public void AddCopyLevelRecordData(int levelID , int winStatus = 1 , string reward = "-1")
	{
		// If the caller leaves them out, win status defaults to 1 and reward to "-1".
		HttpCopyLevelData levelRecord = new HttpCopyLevelData (levelID,  winStatus, reward);
		
		CopyLevelRecordList.Add (levelRecord);
		
		SaveCopyLevelRecordData ();
		
		SynchronousDataManager.GetInstance ().AddCopyLevelRecordData (levelID,  winStatus, reward);	
		
	}
	

	/// <summary>
	/// 保存关卡数据
	/// </summary>
	public void SaveCopyLevelRecordData()
	{
		// Same format as the loader reads: "id,winStatus,reward" records joined by ';'.
		string savedData = string.Empty;
		
		for (int i = 0; i < CopyLevelRecordList.Count; i++) {
			var levelRecord = (HttpCopyLevelData)CopyLevelRecordList[i];
			
			if(i == CopyLevelRecordList.Count-1){
				savedData += string.Empty+levelRecord.levelID+","+levelRecord.winStatus+"," +levelRecord.reward ;
			} 
			else
			{
				savedData += string.Empty+levelRecord.levelID+","+levelRecord.winStatus+"," +levelRecord.reward+";";
			}
		}
		
		WelrotroSave.SetString ("COPY_LEVELRECORD_DATA_SAVED", savedData, true);
	}




	/*********添加副本战斗最高关卡纪录***********/
	public void AddCopyLevelPassData(int levelID , int winStatus = 1 , string reward = "-1")
	{
		// Only appended in memory; nothing here saves it or passes it to the sync manager.
		HttpCopyLevelData levelRecord = new HttpCopyLevelData (levelID,  winStatus, reward);
		
		CopyLevelPassList.Add (levelRecord);
	}
	
	/// <summary>
	/// 获取最高副本的ID
	/// </summary>
	/// <returns>The copy pass max level.</returns>
	public int GetCopyPassMaxLevel()
	{
		HttpCopyLevelData record;

		// Starts at 0, so with both lists empty the result is CopyIdToLevelID(1).
		int copyID = 0;

		if (CopyLevelPassList != null) 
		{
			for(int i = 0 ; i< CopyLevelPassList.Count ; i++ )
			{
				record = (HttpCopyLevelData)CopyLevelPassList[i];

				if(record.levelID > copyID)
				{
					copyID = record.levelID;
				}
			}
		}

		if (CopyLevelRecordList != null) 
		{
			for(int i = 0 ; i< CopyLevelRecordList.Count ; i++ )
			{
				record = (HttpCopyLevelData)CopyLevelRecordList[i];
			
				if(record.levelID > copyID)
				{
					copyID = record.levelID;
				}
			}
		}

		// Takes the highest ID found in either list and converts the next one. Example: pass IDs 2
		// and 4 plus record ID 3 give 4, so CopyIdToLevelID(5) is returned.
		return CopyBattleManager.GetInstance ().CopyIdToLevelID (copyID+1);
	}

	/// <summary>
	/// 清空副本闯关纪录
	/// </summary>
	public void ClearCopyLevelPassData()
	{
		// Clears only the in-memory pass list; pending copy records are left alone.
		CopyLevelPassList.Clear ();
	}

	
	/// <summary>
	/// 如果同步成功，清空之前的同步数据
	/// </summary>
	public void SynchronousSuccess()
	{
		LevelRecordList.Clear ();
		// Saving the now-empty list overwrites the stored string, so a restart does not reload
		// records that were already synced.
		SaveLevelRecordData();
	}


	/// <summary>
	/// 如果同步成功，清空之前的同步数据
	/// </summary>
	public void CopyLevelSynchronousSuccess()
	{
		CopyLevelRecordList.Clear ();
		// Saving the empty list overwrites the stored copy-level string so the synced records are
		// not reloaded.
		SaveCopyLevelRecordData();
	}

}
