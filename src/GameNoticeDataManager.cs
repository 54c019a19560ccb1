/*
 * Fetches the game notice list: GetGameNotice posts the channel ID and a version to the notice
 * endpoint, and GetGameNoticeCallBack parses the JSON reply. A status of 1 replaces noticeContents
 * with each data entry's content. Any other status tries to show the server's message and reports
 * failure. The caller's callback, when one is given, always receives the final success flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Events;

public class GameNoticeDataManager
{
    public IList<string> noticeContents;
	
	
	//构造函数
	public GameNoticeDataManager(){
		
	}
	
	/// <summary>
	/// Created eagerly with the class, so GetInstance never returns null.
	/// </summary>
	private static GameNoticeDataManager _instance = new GameNoticeDataManager();
	
	public static GameNoticeDataManager GetInstance(){
		return _instance;
	}
	
	
	public void GetGameNotice(WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		HttpFormData httpFormData=new HttpFormData();
        // Falls back to the WeiBo channel ID when the player's channel ID is -1.
        httpFormData.AddField("channelID", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.channelID != -1 ? WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.channelID : LinesDefine.WeiBoChannelId);
		httpFormData.AddField ("version", "1.0.4");
		
		WelroTro.HttpCommand.HttpCommandByPhp httpCommandByPhp=new WelroTro.HttpCommand.HttpCommandByPhp();
		httpCommandByPhp.HttpCommandByPHP(GetGameNoticeCallBack, gameEventCallBack, "PlayerAction/getNoticeList/", httpFormData, null);
	}
	
	public void GetGameNoticeCallBack(bool isSuccess, String result, WelroTro.HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
	{
		if(isSuccess)
		{
			JsonData jsonData = JsonMapper.ToObject(result);
            Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@" + result);
			int status = (int)jsonData["status"];
			if(status == 1)
			{
                // The list is rebuilt only on status 1; failures leave any earlier list in place.
                noticeContents = new List<string>();
				JsonData notices = jsonData["data"];
				for(int i = 0; i < notices.Count; ++i)
				{
                    noticeContents.Add((string)notices[i]["content"]);
				}
			}
			else
			{
				// A reply without a message only logs; either way isSuccess becomes false.
				try
				{
					string message = (string)jsonData["info"]["message"];
					SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
				}
				catch
				{
					Debuger.Log("GetGameNoticeCallBack ShowPromptInfoBg fail");
				}
				isSuccess = false;
			}
           
		}
        if (gameEventCallBack != null)
            gameEventCallBack.Invoke(isSuccess);
	}
}
