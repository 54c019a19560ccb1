// Stand-in for the TalkingData game analytics SDK: this device has no analytics service, so the calls send nothing.
using System.Collections.Generic;

public class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
    }
}

public class TDGAMission
{
    public static void OnBegin(string missionId)
    {
    }

    public static void OnCompleted(string missionId)
    {
    }

    public static void OnFailed(string missionId, string cause)
    {
    }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
    }

    public static void OnChargeSuccess(string orderId)
    {
    }
}
