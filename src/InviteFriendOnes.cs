/*
 * One row of the invite list showing the invited player's ID and five reward milestones.
 */
using UnityEngine;

public class InviteFriendOnes : ScrollCell {

	public UnityEngine.UI.Text playerID;
	public InviteFriendRewardOnes reward0;
	public InviteFriendRewardOnes reward1;
	public InviteFriendRewardOnes reward2;
	public InviteFriendRewardOnes reward3;
	public InviteFriendRewardOnes reward4;
	public WelroTro.HttpCommand.Data.HttpInviteFriendData inviteFriendData;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void IndexChange(int indexCell_)
	{
		// Same bounds guard as the friend row: an index past the end leaves the current data in
		// place.
		if(indexCell_ > WelroTro.HttpCommand.Data.HttpInviteFriendDataList.GetInstance().inviteFriendList.Count - 1)return;
		inviteFriendData = (WelroTro.HttpCommand.Data.HttpInviteFriendData)WelroTro.HttpCommand.Data.HttpInviteFriendDataList.GetInstance().inviteFriendList[indexCell_];
		ReloadShow();
	}

	public void ReloadShow()
	{
		if(inviteFriendData == null)return;
		playerID.text = "playerID:" + inviteFriendData.playerID;
		InitRewardShow();
		
	}

	public void InitRewardShow()
	{
		// Each reward gets the friend's maxLevel and a fixed target before its ReloadShow, which
		// compares the two; a maxLevel of 75 marks the 30 and 60 milestones reached and the other
		// three not.
		reward0.maxLevel = inviteFriendData.maxLevel;
		reward1.maxLevel = inviteFriendData.maxLevel;
		reward2.maxLevel = inviteFriendData.maxLevel;
		reward3.maxLevel = inviteFriendData.maxLevel;
		reward4.maxLevel = inviteFriendData.maxLevel;
		reward0.targetMaxLevel = 30;
		reward1.targetMaxLevel = 60;
		reward2.targetMaxLevel = 90;
		reward3.targetMaxLevel = 120;
		reward4.targetMaxLevel = 150;
		reward0.ReloadShow();
		reward1.ReloadShow();
		reward2.ReloadShow();
		reward3.ReloadShow();
		reward4.ReloadShow();
	}
}
