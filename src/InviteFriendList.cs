/*
 * Shows the players the user has invited, built the same way as the friend list.
 * GetInviteFriendList requests the invite data and stores ShowInviteFriendList in the shared
 * invite list's showData delegate; on success initShow destroys rows beyond the entry count,
 * reuses or clones rows for at most ten entries and passes the full count to the grid.
 */
using UnityEngine;
using System.Collections;

public class InviteFriendList : MonoBehaviour {
	
	public Transform inviteFriendOnesTrans;
	public Transform inviteFriendOnesParentTrans;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClickExitButton()
	{
		this.transform.gameObject.SetActive(!this.transform.gameObject.activeSelf);
	}

	public void ClickReloadButton()
	{
		GetInviteFriendList();
	}

	
	public void GetInviteFriendList()
	{
		WelroTro.HttpCommand.LinesGameHttp.GetInstance().GetInviteFriend(null,WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		WelroTro.HttpCommand.Data.HttpInviteFriendDataList.GetInstance().showData = new WelroTro.HttpCommand.Data.HttpInviteFriendDataList.StartShowInviteData(ShowInviteFriendList);
	}

	public void ShowInviteFriendList(bool success)
	{
		if(success == true)
		{
			initShow();
		}
	}
	
	public void initShow()
	{
		System.Collections.ArrayList inviteFriendList = WelroTro.HttpCommand.Data.HttpInviteFriendDataList.GetInstance().inviteFriendList;
		// Example: 8 rows and 3 entries gives rowNum 5 and destroys children 3 to 7; since Destroy
		// waits until the end of the frame, the fill loop still sees 8 children and reuses rows 0
		// to 2.
		int rowNum = inviteFriendOnesParentTrans.childCount - inviteFriendList.Count;
		rowNum = Mathf.Max(0,rowNum);
		for(int i = inviteFriendOnesParentTrans.childCount - rowNum ; i < inviteFriendOnesParentTrans.childCount ; i++)
		{
			GameObject.Destroy(inviteFriendOnesParentTrans.GetChild(i).gameObject);
		}
		rowNum = inviteFriendList.Count;
		rowNum = Mathf.Min(10,rowNum);
		for(int i = 0 ; i < rowNum ; i++)
		{
			if(i >= inviteFriendOnesParentTrans.childCount)
			{
				Transform trans = GameObject.Instantiate(inviteFriendOnesTrans) as Transform;
				trans.parent = inviteFriendOnesParentTrans;
				// Reparenting keeps the world scale, so the local scale is reset to one.
				trans.localScale = new Vector3(1f,1f,1f);
				InviteFriendOnes inviteFriendOnesScript = trans.GetComponent<InviteFriendOnes>();
				inviteFriendOnesScript.inviteFriendData = (WelroTro.HttpCommand.Data.HttpInviteFriendData)inviteFriendList[i];
				inviteFriendOnesScript.ReloadShow();
				trans.gameObject.SetActive(true);
			}else
			{
				Transform rowTrans = inviteFriendOnesParentTrans.GetChild(i);
				InviteFriendOnes inviteFriendOnesScript = rowTrans.GetComponent<InviteFriendOnes>();
				inviteFriendOnesScript.inviteFriendData = (WelroTro.HttpCommand.Data.HttpInviteFriendData)inviteFriendList[i];
				inviteFriendOnesScript.ReloadShow();
			}
		}
		FriendListGrid gridClass = inviteFriendOnesParentTrans.GetComponent<FriendListGrid>();
		// Gets the full entry count, which can exceed the ten rows built above.
		gridClass.showMaxNum = inviteFriendList.Count;
	}
}
