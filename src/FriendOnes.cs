/*
 * One row of the friend list showing a friend's name, level and pet count. The list or IndexChange
 * sets friendData and ReloadShow fills the texts; the two buttons send a help or gift request for
 * this friend, gated by counters on the shared player data.
 */
using UnityEngine;

public class FriendOnes : ScrollCell {

	
	public WelroTro.HttpCommand.Data.HttpFriendData friendData;
	public UnityEngine.UI.Text playerName;
	public UnityEngine.UI.Text levelID;
	public UnityEngine.UI.Text petNum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ClickHelpButton(GameObject obj)
	{
		// A positive counter sends the request with the player's ID, the friend's ID and the
		// player's maxLevel; a negative counter and a zero counter each show a different
		// one-button popup and send nothing.
		if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.seekHelpFriendNum > 0)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().HelpForFriend(null,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,friendData.playerID,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.maxLevel);
		}else if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.seekHelpFriendNum < 0)
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("请链接网络!",null);
		}else
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!",null);
		}
	}
	
	public void ClickRequestButton(GameObject obj)
	{
		if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.requestFriendNum > 0)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().AskForGift(null ,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID, friendData.playerID,0 , 1);
		}else if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.requestFriendNum < 0)
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("请链接网络!",null);
		}else
		{
			SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!",null);
		}
		
	}
	
	
	public override void IndexChange(int indexCell_)
	{
		// An index past the end returns early and keeps the old data; with an empty list Count - 1
		// is -1, so every index returns.
		if(indexCell_ > WelroTro.HttpCommand.Data.HttpFriendDataList.GetInstance().friendList.Count - 1)return;
		friendData = (WelroTro.HttpCommand.Data.HttpFriendData)WelroTro.HttpCommand.Data.HttpFriendDataList.GetInstance().friendList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		// Without data the texts keep their previous values.
		if(friendData == null)return;
		playerName.text = friendData.playerName;
		levelID.text = "level:" + friendData.playerLevel;
		petNum.text = "petNum:" + friendData.petNum;
	}
}
