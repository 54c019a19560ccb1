/*
 * Shows the player's inbox as reusable MessageOnes rows. GetMessageList requests messages and
 * stores InitMessageOver in the shared message list's initOver delegate; on success ShowMessage
 * syncs the row objects to the entries, hands the full count to the grid and, when newMessageNum
 * is above zero, sends the bytes from GetMessageBytes back through ReloadMessageState. MessageOnes
 * rows pass GetMessageList as the callback of their requests.
 */
using UnityEngine;
using System.Collections;

public class MessageList : MonoBehaviour {

	public Transform messageOnesTrans;
	public Transform messageOnesParentTrans;
	public UnityEngine.UI.Text PromptMessageText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ClickExitButton(GameObject obj)
	{
		this.transform.gameObject.SetActive(!this.transform.gameObject.activeSelf);
	}
	
	public void ClickReloadButton()
	{
		GetMessageList();
	}
	
	public void GetMessageList()
	{
		WelroTro.HttpCommand.LinesGameHttp.GetInstance().RequestMessage(null,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().initOver = new WelroTro.HttpCommand.Data.HttpMessageDataList.DataInitOver(InitMessageOver);
	}

	public void InitMessageOver(bool success)
	{
		if(success == true)
		{
			ShowMessage();
		}
	}
	
	public void ShowMessage()
	{
		System.Collections.ArrayList messageList = WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().messageList;
		// Rows at index messageList.Count and above are destroyed at the end of the frame; with
		// zero messages every row goes.
		int rowNum = messageOnesParentTrans.childCount - messageList.Count;
		rowNum = Mathf.Max(0,rowNum);
		for(int i = messageOnesParentTrans.childCount - rowNum ; i < messageOnesParentTrans.childCount ; i++)
		{
			GameObject.Destroy(messageOnesParentTrans.GetChild(i).gameObject);
		}
		rowNum = messageList.Count;
		// Only the first ten messages get row objects here; IndexChange on a row can bind later
		// entries.
		rowNum = Mathf.Min(10,rowNum);
		for(int i = 0 ; i < rowNum ; i++)
		{
			if(i >= messageOnesParentTrans.childCount)
			{
				Transform trans = GameObject.Instantiate(messageOnesTrans) as Transform;
				trans.parent = messageOnesParentTrans;
				trans.localScale = new Vector3(1f,1f,1f);
				MessageOnes messageOnesScript = trans.GetComponent<MessageOnes>();
				messageOnesScript.messageData = (WelroTro.HttpCommand.Data.HttpMessageData)messageList[i];
				messageOnesScript.ReloadShow();
				trans.gameObject.SetActive(true);
			}else
			{
				Transform rowTrans = messageOnesParentTrans.GetChild(i);
				MessageOnes messageOnesScript = rowTrans.GetComponent<MessageOnes>();
				messageOnesScript.messageData = (WelroTro.HttpCommand.Data.HttpMessageData)messageList[i];
				messageOnesScript.ReloadShow();
			}
		}
		FriendListGrid gridClass = messageOnesParentTrans.GetComponent<FriendListGrid>();
		gridClass.showMaxNum = messageList.Count;
		// The state update is sent only when newMessageNum is positive, and only after the rows
		// have been rebuilt.
		if(WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().newMessageNum > 0)
		{
			WelroTro.HttpCommand.LinesGameHttp.GetInstance().ReloadMessageState(null , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,WelroTro.HttpCommand.Data.HttpMessageDataList.GetInstance().GetMessageBytes());
		}
	}
}
