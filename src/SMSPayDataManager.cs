using System;
using System.Collections.Generic;
using LitJson;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

/// <summary>
/// Text-message payments reported by the native side, kept until they are sent to the server.
/// </summary>
public class SMSPayDataManager
{
    private static SMSPayDataManager _instance;

    public static SMSPayDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SMSPayDataManager();
        }
        return _instance;
    }

    private List<string> smsPayList = new List<string>();

    public void AddSMSPayData(string data)
    {
        smsPayList.Add(data);
    }

    /// <summary>
    /// Sends the waiting reports at once ("PlayerPayAction/smsPay/" smsData, a JSON list); those
    /// the server took are dropped, the others wait for the next sync.
    /// </summary>
    public void SendSMSPay(CommandDelegateGameCallBack gameEventCallBack = null)
    {
        if (smsPayList.Count == 0)
        {
            return;
        }
        List<string> sent = new List<string>(smsPayList);
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("smsData", JsonMapper.ToJson(sent));
        new HttpCommandByPhp().HttpCommandByPHP((isSuccess, result, callBack) =>
        {
            isSuccess = isSuccess && (int)JsonMapper.ToObject(result)["status"] == 1;
            if (isSuccess)
            {
                smsPayList.RemoveAll(sent.Contains);
            }
            if (callBack != null)
            {
                callBack(isSuccess);
            }
        }, gameEventCallBack, "PlayerPayAction/smsPay/", httpFormData);
    }
}
