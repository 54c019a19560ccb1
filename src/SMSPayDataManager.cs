using System;
using System.Collections.Generic;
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

    public void SendSMSPay(CommandDelegateGameCallBack gameEventCallBack = null)
    {
        if (smsPayList.Count == 0)
        {
            return;
        }
        throw new NotImplementedException();
    }
}
