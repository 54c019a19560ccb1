/*
 * Entry buttons for the social panels: one toggles the social menu, and the others activate the
 * friend, message or invite panel and then call that panel's fetch method so it fills once its
 * data arrives.
 */
using UnityEngine;

public class MapSocial : MonoBehaviour {

	public Transform socialListTrans;
	public Transform FriendListTrans;
	public Transform messageListTrans;
	public Transform inviteFriendListTrans;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ClickSocialButton(GameObject obj)
	{
		socialListTrans.gameObject.SetActive(!socialListTrans.gameObject.activeSelf);
	}
	
	public void ClickFriendListBtn()
	{
		FriendListTrans.gameObject.SetActive(true);
		FriendListTrans.GetComponent<FriendList>().GetFriendList();
	}

	public void ClickMessageListBtn()
	{
		messageListTrans.gameObject.SetActive(true);
		messageListTrans.GetComponent<MessageList>().GetMessageList();
	}

	public void ClickInviteFriendList()
	{
		inviteFriendListTrans.gameObject.SetActive(true);
		inviteFriendListTrans.GetComponent<InviteFriendList>().GetInviteFriendList();
	}
	
	public void Tips()
	{
		// Shows a prompt on the canvas named PlayerInfoUICanvas without sending any request.
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能尚未开启" , "PlayerInfoUICanvas");
	}

}
