// Stand-in for the TalkingData game analytics SDK: each call is kept in TalkingDataGA.Records in memory; nothing is sent or written.
using System.Collections.Generic;

public class TalkingDataGA
{
    public static readonly List<(string Call, string Id, Dictionary<string, object> Data)> Records = new List<(string Call, string Id, Dictionary<string, object> Data)>();

    public static void OnStart(string appId, string channelId)
    {
        Records.Add(("OnStart", appId, new Dictionary<string, object> { { "channelId", channelId } }));
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Records.Add(("OnEvent", actionId, new Dictionary<string, object>(parameters)));
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        TalkingDataGA.Records.Add(("TDGAMission.OnBegin", missionId, null));
    }

    public static void OnCompleted(string missionId)
    {
        TalkingDataGA.Records.Add(("TDGAMission.OnCompleted", missionId, null));
    }

    public static void OnFailed(string missionId, string cause)
    {
        TalkingDataGA.Records.Add(("TDGAMission.OnFailed", missionId, new Dictionary<string, object> { { "cause", cause } }));
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Records.Add(("TDGAVirtualCurrency.OnChargeRequest", orderId, new Dictionary<string, object>
        {
            { "iapId", iapId },
            { "currencyAmount", currencyAmount },
            { "currencyType", currencyType },
            { "virtualCurrencyAmount", virtualCurrencyAmount },
            { "paymentType", paymentType }
        }));
    }

    public static void OnChargeSuccess(string orderId)
    {
        TalkingDataGA.Records.Add(("TDGAVirtualCurrency.OnChargeSuccess", orderId, null));
    }
}
