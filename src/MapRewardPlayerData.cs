/*
 * Tracks the player's claim state for each star box as a claim-state array that mirrors
 * MapBoxRewardDataList's array slot for slot. It also caches the player's total stars and sends
 * HTTP requests about box status and claims. The singleton builds the empty array when it is first
 * created, and every box starts as not claimable. CheckPlayerStarNumber copies the star total from
 * LevelRecordDataList. A box's state then comes from comparing that total with the stars the box
 * needs. Opening a box's board creates a UI prefab under the main map canvas.
 */
using UnityEngine;

using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using LitJson;
using WelroTro.HttpCommand;





public class MapBoxRewardPlayerData{

	
	public enum MapBoxRewardStatue
	{
		MapBoxRewardStatueUnable = 0,//不可领取
		MapBoxRewardStatueEnable = 1,//可以领取
		MapBoxRewardStatueReceived = 2, //已领取
	}
	
	public MapBoxRewardStatue boxStatue;
	
	public int boxID;
	
	//这是为了保存盒子的需要数据，也可以通过ID读取
	public MapBoxRewardData boxRewardData;
	
	
	public MapBoxRewardPlayerData()
	{
		
	}
	
	/// <summary>
	/// When no reward data is passed, it is looked up by ID in the table singleton and may be null
	/// if the ID is missing.
	/// </summary>
	public void SetIndex(int boxID_,MapBoxRewardData rewardData = null)
	{
		this.boxID = boxID_;
		
		if(rewardData == null)
		{
			boxRewardData = MapBoxRewardDataList.GetInstance().GetData(boxID);
		}
		else
		{
			this.boxRewardData = rewardData;
		}
	}
	
	public void SetStatue(MapBoxRewardStatue statue)
	{
		boxStatue = statue;
	}
	
	/// <summary>
	/// A claimed box stays claimed. Otherwise the box becomes claimable once the stars reach its
	/// need: with needStar 12, 12 stars enable it and 11 do not. boxRewardData must already be set
	/// through SetIndex.
	/// </summary>
	public void CheckBoxStatueWithStart(int starNumber)
	{
		if(boxStatue == MapBoxRewardStatue.MapBoxRewardStatueReceived)
		{
			return;
		}
		if(boxRewardData.needStar <= starNumber)
		{
			boxStatue = MapBoxRewardStatue.MapBoxRewardStatueEnable;
		}
		else
		{
			boxStatue = MapBoxRewardStatue.MapBoxRewardStatueUnable;
		}
	}
	
	
}

public class MapBoxRewardPlayerDataManager{

	
	public MapBoxRewardPlayerData[] elementList;

	/// <summary>
	/// Cached copy of the star total, refreshed only by CheckPlayerStarNumber.
	/// </summary>
	private int playerStarNumber_;
	
	public MapBoxRewardPlayerDataManager()
	{
		
	}
	
	private static MapBoxRewardPlayerDataManager _instance = null;
	
	public static MapBoxRewardPlayerDataManager GetInstance()
	{
		if (_instance == null) {
			
			_instance = new MapBoxRewardPlayerDataManager ();
			// Runs right after construction, so every caller of GetInstance gets an array that is
			// already filled.
			_instance.CreateEmptyData();
		}
		
		return _instance;
	}

	public int playerStarNumber{
		get{
			return playerStarNumber_;
		}
	}
	
	public void CreateEmptyData()
	{
		// Same length as the table array, and null table slots leave null slots here at the same
		// index.
		elementList = new MapBoxRewardPlayerData[MapBoxRewardDataList.GetInstance().elementList.Length];
			
		for(int i = 0 ; i< MapBoxRewardDataList.GetInstance().elementList.Length ; i++)
		{
			MapBoxRewardData mapBoxRewardData= MapBoxRewardDataList.GetInstance().elementList[i];
			if(mapBoxRewardData == null){
				continue;
			}
			
			MapBoxRewardPlayerData mapBoxRewardPlayerData = new MapBoxRewardPlayerData();
			mapBoxRewardPlayerData.SetIndex(mapBoxRewardData.boxID,mapBoxRewardData);
			mapBoxRewardPlayerData.boxStatue = MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable;
			
			this.elementList[i] = mapBoxRewardPlayerData;
		}
		
	}

	
	public void GetPlayerBoxStatues(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		HttpFormData formData = new HttpFormData ();

		formData.AddField ("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);

		HttpCommandByPhp commandPHP = new HttpCommandByPhp();
		
		// GetStatuesCallBack receives the HTTP result and passes the outcome on to
		// gameEventCallBack.
		commandPHP.HttpCommandByPHP(GetStatuesCallBack, gameEventCallBack , "PlayerPayAction/smsPay/", formData);
	}
	
	public void GetStatuesCallBack(bool isSuccess, string result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{

		Debuger.Log("PlayerPayAction/smsPay/ isSuccess = " + isSuccess + "\nresult = "+ result);

		// A transport success still counts as failure when the JSON status is not 1; info.message
		// is then shown in a popup on PlayerInfoUICanvas.
		if (isSuccess) {

			JsonData jsonData = JsonMapper.ToObject (result);

			int succeed = (int)jsonData["status"];

			if(succeed != 1)
			{
				string info = (string)jsonData["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(info,"PlayerInfoUICanvas");
				isSuccess = false;
			}
			
		}

		// The game callback runs on success and on failure alike, whenever it is not null.
		if (gameEventCallBack != null) {
			gameEventCallBack(isSuccess);
		}
	}
	
	public void ReceviedPlayerBoxReward(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack,int boxID)
	{
		HttpFormData formData = new HttpFormData ();

		formData.AddField ("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		formData.AddField ("BoxID", boxID);
		
		HttpCommandByPhp commandPHP = new HttpCommandByPhp();
		
		commandPHP.HttpCommandByPHP(ReceviedPlayerBoxRewardCallBack, gameEventCallBack , "PlayerPayAction/smsPay/", formData);
	}
	
	public void ReceviedPlayerBoxRewardCallBack(bool isSuccess, string result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		Debuger.Log("PlayerPayAction/smsPay/ isSuccess = " + isSuccess + "\nresult = "+ result);

		// Same checks as GetStatuesCallBack: a status other than 1 shows the server message and
		// reports failure to the game callback.
		if (isSuccess) {

			JsonData jsonData = JsonMapper.ToObject (result);

			int succeed = (int)jsonData["status"];

			if(succeed != 1)
			{
				string info = (string)jsonData["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(info,"PlayerInfoUICanvas");
				isSuccess = false;
			}
			
		}
		if (gameEventCallBack != null) {
			gameEventCallBack(isSuccess);
		}
	}
	
	public void CheckPlayerStarNumber()
	{
		// Takes the sum of best-record stars at the moment of the call; playerStarNumber stays
		// unchanged until the next call.
		this.playerStarNumber_ = LevelRecordDataList.GetInstance ().GetPlayerStarNumber ();
	}
	
	/// <summary>
	/// 获取指定ID的需要数据
	/// </summary>
	/// <param name="boxID_">Box identifier.</param>
	public MapBoxRewardPlayerData GetData(int boxID_)
	{
		// Skips null slots and returns the first entry with a matching box ID, or null.
		for(int i = 0 ; i< elementList.Length ; i++)
		{
			if(elementList[i] == null)
			{
				continue;
			}
			if(elementList[i].boxID == boxID_)
			{
				return elementList[i];
			}
		}
		
		return null;
	}

	public void OpenMapBoxBoard(int boxID,GameObject prefab)
	{

		GameObject parentObj = GameObject.Find("CanvasMainMap");
		
		// Without a CanvasMainMap object nothing is created.
		if(parentObj == null){
			return;
		}
		Transform parentUI = parentObj.transform;
		GameObject instanceUI= Object.Instantiate(prefab) as GameObject;
		
		// The local transform is reset after parenting so the board sits at the canvas origin with
		// unit scale and no rotation.
		instanceUI.transform.SetParent(parentUI);
		instanceUI.transform.localScale = Vector3.one;
		instanceUI.transform.localPosition = Vector3.zero;
		instanceUI.transform.localEulerAngles = Vector3.zero;
		// The prefab must carry a MapBoxReward component, which is set up with the box ID.
		instanceUI.GetComponent<MapBoxReward>().InitWithID(boxID);
	}
	
}
