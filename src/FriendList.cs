/*
 * Shows the player's friend list as reusable rows under a parent transform. GetFriendList asks the
 * HTTP layer for friends and stores StartShowFriend in the shared friend data list; on success
 * ShowFriend destroys surplus rows, reuses or clones rows for the first ten entries and gives the
 * grid the full count. The other handlers add a friend by typed ID, send an invite, open the
 * platform invite UI or open the recommended-friend panel.
 */
using UnityEngine;
using System.Collections;

public class FriendList : MonoBehaviour {

	public Transform friendOnesTrans;
	public Transform friendOnesParentTrans;
	public UnityEngine.UI.InputField inputField;
	public Transform addFriendTrans;
	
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
		GetFriendList();
	}
	
	public void GetFriendList()
	{
		WelroTro.HttpCommand.LinesGameHttp.GetInstance().GetFriendList(null,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		// Assigned with =, so it replaces any handler stored earlier in the shared singleton.
		WelroTro.HttpCommand.Data.HttpFriendDataList.GetInstance().dataCome = new WelroTro.HttpCommand.Data.HttpFriendDataList.DataComeDel(StartShowFriend);
	}

	public void StartShowFriend(bool success)
	{
		if(success == true)
		{
			ShowFriend();
		}
	}

	public void ShowFriend()
	{
		System.Collections.ArrayList friendList = WelroTro.HttpCommand.Data.HttpFriendDataList.GetInstance().friendList;
		// Surplus rows are the children from index friendList.Count upward: 12 rows and 4 friends
		// destroys children 4 to 11, while 3 rows and 5 friends destroys none. Destroy waits until
		// the end of the frame, so childCount stays fixed through both loops.
		int rowNum = friendOnesParentTrans.childCount - friendList.Count;
		rowNum = Mathf.Max(0,rowNum);
		for(int i = friendOnesParentTrans.childCount - rowNum ; i < friendOnesParentTrans.childCount ; i++)
		{
			GameObject.Destroy(friendOnesParentTrans.GetChild(i).gameObject);
		}
		rowNum = friendList.Count;
		// At most ten row objects are built here; the grid still gets the full count, and
		// FriendOnes.IndexChange can bind a row to a later entry.
		rowNum = Mathf.Min(10,rowNum);
		for(int i = 0 ; i < rowNum ; i++)
		{
			if(i >= friendOnesParentTrans.childCount)
			{
				Transform trans = GameObject.Instantiate(friendOnesTrans) as Transform;
				trans.parent = friendOnesParentTrans;
				// Assigning parent keeps the world transform, which can change the local scale
				// under a scaled UI parent, so the scale is reset to one.
				trans.localScale = new Vector3(1f,1f,1f);
				FriendOnes friendOnesScript = trans.GetComponent<FriendOnes>();
				friendOnesScript.friendData = (WelroTro.HttpCommand.Data.HttpFriendData)friendList[i];
				friendOnesScript.ReloadShow();
				trans.gameObject.SetActive(true);
			}else
			{
				Transform rowTrans = friendOnesParentTrans.GetChild(i);
				FriendOnes friendOnesScript = rowTrans.GetComponent<FriendOnes>();
				friendOnesScript.friendData = (WelroTro.HttpCommand.Data.HttpFriendData)friendList[i];
				friendOnesScript.ReloadShow();
			}
		}
		FriendListGrid gridClass = friendOnesParentTrans.GetComponent<FriendListGrid>();
		gridClass.showMaxNum = friendList.Count;
	}



	public void ClickAddFriend()
	{
		// The input text must parse as an int, or int.Parse throws and no request is sent;
		// GetFriendList is passed as this command's callback.
		WelroTro.HttpCommand.LinesGameHttp.GetInstance().AddFriend(GetFriendList,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,int.Parse(inputField.text));
	}
	
	public void ClickAddInviteFriend()
	{
		WelroTro.HttpCommand.LinesGameHttp.GetInstance().InviteFriendSucess(null , WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID,int.Parse(inputField.text));
	}
	
	public void InviteFriendTP()
	{
		WelroTro.WelrotroSNGAndroid.GetInstance().invateUI("邀请测试" , string.Empty);
	}
	
	public void InviteFriend()
	{
		addFriendTrans.gameObject.SetActive(true);
		RecommendFriendList recomendFriendListClass = addFriendTrans.GetComponent<RecommendFriendList>();
		recomendFriendListClass.GetRecommendFriendList();

	}
}
