/*
 * Redeem-code panel: sends the typed code with the player's ID to the server, then shows the
 * returned rewards or the server's message.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.HttpCommand;
using LitJson;

using System.Collections.Generic;


public class SettingExChange : MonoBehaviour {
	public InputField  input;

	// Use this for initialization
	void Start () {
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
		input.text = string.Empty;
	}





	public void OnClickAward()
	{
		Debug.Log ("========OnClickAward==============");
		// Whitespace-only input is rejected locally; the request itself sends the untrimmed text.
		if (input.text == null || input.text.Trim () == string.Empty) {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("请输入兑换码", "PlayerInfoUICanvas");
			return;
		}

		SetRequest ();
	}

	void SetRequest()
	{

		HttpFormData data = new HttpFormData ();
		data.AddField ("playerID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerID);
		data.AddField ("redeemCode", input.text);
		HttpCommandByPhp httpCommand = new HttpCommandByPhp ();
		NetLoading.GetInstance().ShowLoading();
		// The loading view shown here is ended first thing in the callback, whatever the result.
		httpCommand.HttpCommandByPHP (ExChangeByPHPCallBack,null, "PlayerAction/exchange/", data, null);
	}


	public void ExChangeByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		NetLoading.GetInstance().EndLoading(); //加载结束
		// On a failed request nothing else happens and the panel stays open.
		if (isSuccess) 
		{
			JsonData json = JsonMapper.ToObject (result);
			int status = (int)json ["status"];
			// Status 1 means success: each element of data gives a propID and propNum, so
			// [{propID:5,propNum:2}] becomes one AwardData(5, 2). The rewards are shown under the
			// parent, player data is synchronised, and the panel closes.
			if (status == 1) //领取成功
			{ 
				JsonData awards = json ["data"];
				List<AwardData> awardList = new List<AwardData> ();
				for (int i = 0; i < awards.Count; i++) {
					int propID = (int)awards [i] ["propID"];
					int propNum = (int)awards [i] ["propNum"];
					AwardData award = new AwardData (propID, propNum);
					awardList.Add (award);
				}
				AwardManager.GetInstance ().ShowAward (awardList, transform.parent, 0);
				WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous (null, false);
				OnClickClose ();
			}
			else 
			{
				string info = (string)json ["info"] ["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg (info, "PlayerInfoUICanvas");
			}
			 
		}
	}


	public void OnClickClose()
	{
		Destroy (gameObject);
	}
}
