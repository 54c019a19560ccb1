using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the panel listing the items just received.
/// </summary>
public class AwardManager
{
    private static AwardManager _instance = new AwardManager();

    public static AwardManager GetInstance()
    {
        return _instance;
    }

    public void ShowAward(List<AwardData> awardList, Transform parent, AwardType type = AwardType.TYPE_COMMON)
    {
        throw new NotImplementedException();
    }

    public void ShowAward(List<AwardData> awardList, Transform parent, int type)
    {
        ShowAward(awardList, parent, (AwardType)type);
    }
}
