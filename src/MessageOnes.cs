/*
 * One inbox row whose buttons depend on the message type: gift requests, help requests, received
 * gifts and friend requests. ReloadShow first hides every action button through ReloadCreateState
 * and then enables only those for the bound type, filling the name, content and ID texts. Each
 * click handler checks the type again, sends a request with the message code as a string plus a
 * numeric choice, and mostly passes messageList.GetMessageList as the callback so the inbox is
 * fetched again. Help messages go through ShowLevel, which opens a level dialog for the requested
 * level.
 */
using UnityEngine;

public class MessageOnes : ScrollCell {

	public UnityEngine.UI.Button helpTrans;
	public UnityEngine.UI.Button helpAgainTrans;
	public UnityEngine.UI.Button rewardTrans;
	public UnityEngine.UI.Button giveTrans;
	public UnityEngine.UI.Button notGiveTrans;
	public UnityEngine.UI.Button sureBtn;
	public UnityEngine.UI.Button noBtn;
	public Transform helpType;
	public UnityEngine.UI.Text playerName;
	public UnityEngine.UI.Text content;
	public UnityEngine.UI.Text playerID;
	/// <summary>
	/// Holds the dialog prefab's transform loaded by ShowLevel; it is replaced on each call.
	/// </summary>
	private Transform showLevelStartTrans;
	
	public WelroTro.HttpCommand.Data.HttpMessageData messageData;
	/// <summary>
	/// Must be assigned, since most click handlers build their callback from its GetMessageList.
	/// </summary>
	public MessageList messageList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void IndexChange(int indexCell_)
	{
		// An index beyond the last message returns without changing the row, so it keeps its
		// previous data and buttons.
		if(indexCell_ > WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().messageList.Count - 1)return;
		messageData = (WelroTro.HttpCommand.Data.HttpMessageData)WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().messageList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		// Runs before the null check, so a row without data ends with every action button hidden
		// but its texts unchanged.
		ReloadCreateState();
		if(messageData == null)return;
		// messageType holds one value, so at most one of these four blocks runs; any other type
		// leaves only the hidden buttons.
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT)
		{
			playerName.text = messageData.messageGift.playerName;
			content.text = "giftCode:"+messageData.messageGift.giftCode;
			playerID.text = "playerID:"+messageData.messageGift.playerID;
			giveTrans.gameObject.SetActive(true);
			notGiveTrans.gameObject.SetActive(true);
		}
		
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			playerName.text = messageData.messageHelp.playerName;
			content.text = "LevelID:"+messageData.messageHelp.levelID;
			playerID.text = "playerID:"+messageData.messageHelp.playerID;
			// Only one of the two help buttons is shown: helpAgainTrans when helpNum is above
			// zero, helpTrans otherwise, with helpType shown in both cases.
			if(messageData.messageHelp.helpNum > 0)
			{
				helpAgainTrans.gameObject.SetActive(true);
			}else
			{
				helpTrans.gameObject.SetActive(true);
			}
			helpType.gameObject.SetActive(true);
		}
		
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.REWARD_GIFT)
		{
			playerName.text = messageData.messageGift.playerName;
			content.text = "giftCode:"+messageData.messageGift.giftCode;
			playerID.text = "playerID:"+messageData.messageGift.playerID;
			rewardTrans.gameObject.SetActive(true);
		}
		
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.ADD_FRIEND)
		{
			playerName.text = ""+messageData.messageAddFriend.playerName ;
			// Friend requests have no content, so any text left from a reused row's earlier
			// message is cleared.
			content.text = string.Empty;
			playerID.text = "playerID:"+messageData.messageAddFriend.playerID;
			sureBtn.gameObject.SetActive(true);
			noBtn.gameObject.SetActive(true);
		}
		
	}

	public void ReloadCreateState()
	{
		// Rows are rebound to other messages, so every action button and helpType is turned off
		// here before ReloadShow enables the ones for the new type.
		helpTrans.gameObject.SetActive(false);
		helpAgainTrans.gameObject.SetActive(false);
		rewardTrans.gameObject.SetActive(false);
		giveTrans.gameObject.SetActive(false);
		notGiveTrans.gameObject.SetActive(false);
		sureBtn.gameObject.SetActive(false);
		noBtn.gameObject.SetActive(false);
		helpType.gameObject.SetActive(false);
	}
	
	public void ClickHelpButton()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			// helpFriendNum above zero sends the help-code check; a negative value and zero each
			// show a different one-button popup and send nothing.
			if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.helpFriendNum > 0)
			{
				WelroTro.HttpCommand.LinesGameHttp.GetInstance().InspectionHelpCodeState(null , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID ,""+ messageData.messageHelp.messageCode);
				// Assigned with =, so the shared singleton keeps only the ShowLevel of the row
				// clicked last.
				WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().showLevel = new WelroTro.HttpCommand.Data.HttpMessageDataList.StartShowLevel(ShowLevel);
			}else if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.helpFriendNum < 0)
			{
				SystemPopUpBox.GetInstance().ShowOneBtn("请链接网络!",null);
			}else
			{
				SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!",null);
			}
		}
		
	}
	
	public void ClickHelpAgainButton()
	{
		// Same steps as ClickHelpButton; both buttons start the same help-code check.
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.helpFriendNum > 0)
			{
				WelroTro.HttpCommand.LinesGameHttp.GetInstance().InspectionHelpCodeState(null , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID ,""+ messageData.messageHelp.messageCode);
				WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().showLevel = new WelroTro.HttpCommand.Data.HttpMessageDataList.StartShowLevel(ShowLevel);
			}else if(WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.helpFriendNum < 0)
			{
				SystemPopUpBox.GetInstance().ShowOneBtn("请链接网络!",null);
			}else
			{
				SystemPopUpBox.GetInstance().ShowOneBtn("次数已用尽!",null);
			}
		}
	}
	
	public void ClickRewardButton()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.REWARD_GIFT)
		{
			// The reward button is hidden as soon as ReceiveGift returns, before any refresh
			// through the callback.
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().ReceiveGift(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList) , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID , ""+ messageData.messageGift.messageCode);
			rewardTrans.gameObject.SetActive(false);
		}
	}

	public void ClickHelpGiveButton()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT)
		{
			// Choice 0 here and 1 in ClickHelpNotGiveButton is the only difference between the two
			// handlers; both also remove the message from the shared helpMessageList and hide both
			// buttons.
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().AskForGiftProcessMode(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList) , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID , ""+ messageData.messageGift.messageCode ,0);
			WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().helpMessageList.Remove(messageData);
			giveTrans.gameObject.SetActive(false);
			notGiveTrans.gameObject.SetActive(false);
		}
	}

	public void ClickHelpNotGiveButton()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().AskForGiftProcessMode(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList) , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID , ""+ messageData.messageGift.messageCode ,1);
			WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().helpMessageList.Remove(messageData);
			giveTrans.gameObject.SetActive(false);
			notGiveTrans.gameObject.SetActive(false);
		}
	}

	public void ClickSureBtn()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.ADD_FRIEND)
		{
			// Accept sends choice 0 and ClickNoeBtn sends 1 for the same message code; both
			// buttons are hidden at once.
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().AddFriendProcessing(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList),WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID , ""+messageData.messageAddFriend.messageCode ,0);
			sureBtn.gameObject.SetActive(false);
			noBtn.gameObject.SetActive(false);
		}
	}
	
	public void ClickNoeBtn()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.ADD_FRIEND)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().AddFriendProcessing(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList),WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID , ""+messageData.messageAddFriend.messageCode ,1);
			sureBtn.gameObject.SetActive(false);
			noBtn.gameObject.SetActive(false);
		}
	}
	



	public void ShowLevel()
	{
		// The level is read and the type and message are stored on the shared CustomsDataList
		// before the dialog opens; Checkpoint then takes levelData and _levelType from that
		// singleton, so ReadLevelData must run first.
		WelroTro.Data.Customs.CustomsDataList.GetInstance().ReadLevelData(messageData.messageHelp.levelID);
		WelroTro.Data.Customs.CustomsDataList.GetInstance()._levelType = WelroTro.Data.Customs.CustomsDataList.LEVEL_TYPE.HELP_LEVEL;
		WelroTro.Data.Customs.CustomsDataList.GetInstance().messageData = messageData;
		
		UnityEngine.GameObject showLevelStart = UnityEngine.Resources.Load("GameDialog/NewCheckpointDialogPrefabs") as UnityEngine.GameObject;
		showLevelStartTrans = showLevelStart.transform;
		Transform checkpointTrans = GameObject.Instantiate(showLevelStartTrans) as Transform;
		// The dialog is parented under the active object named Canvas and then centered with local
		// position zero and scale one, since reparenting keeps the world transform.
		checkpointTrans.parent = GameObject.Find("Canvas").transform;
		checkpointTrans.localPosition = new Vector3(0f,0f,0f);
		checkpointTrans.localScale = new Vector3(1f,1f,1f);
		NewCheckpointDialog checkpointClass = checkpointTrans.GetComponent<NewCheckpointDialog>();
		checkpointClass.Checkpoint(WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData,WelroTro.Data.Customs.CustomsDataList.GetInstance()._levelType);

	}

	
	
	public void ClickYes()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			// ClickYes, ClickNo and Clickhulv differ only in the result value 0, 1 or 2 sent with
			// the help message code, and each acts only on help messages.
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().HelpResult(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList), WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,""+ messageData.messageHelp.messageCode , 0);
		}
	}
	
	public void ClickNo()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().HelpResult(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList), WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,""+messageData.messageHelp.messageCode , 1);
		}
	}
	
	public void Clickhulv()
	{
		if(messageData.messageType == WelroTro.HttpCommand.Data.HttpMessageData.MESSAGE_TYPE.HELP)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().HelpResult(new WelroTro.HttpCommand.CommandDelegate(messageList.GetMessageList), WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,""+ messageData.messageHelp.messageCode , 2);
		}
	}
}
