/*
 * One reward milestone, reached when the invited friend's maxLevel is at least targetMaxLevel;
 * that test picks both the label text and the prompt shown on click.
 */
using UnityEngine;

public class InviteFriendRewardOnes : MonoBehaviour {

	public UnityEngine.UI.Text condition;
	[HideInInspector]
	public int targetMaxLevel;
	[HideInInspector]
	public int maxLevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReloadShow()
	{
		// Equal values count as reached, so targetMaxLevel 30 with maxLevel 30 shows the target
		// number.
		if(targetMaxLevel <= maxLevel)
		{
			condition.text = targetMaxLevel + "关";
		}else
		{
			condition.text = "未完成";
		}
	}
	
	public void ClickSureReward()
	{
		if(targetMaxLevel <= maxLevel)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfo("可以领取", "PlayerInfoUICanvas");
		}else
		{
			SystemPopUpBox.GetInstance().ShowPromptInfo("未完成", "PlayerInfoUICanvas");
		}
	}



}
