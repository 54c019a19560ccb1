/*
 * Builds an award list on screen at run time through one shared instance. It creates a tappable
 * panel under the caller's transform and adds one text line per award, naming the prop from the
 * prop table. The int overload only casts the type and forwards the call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// Shows the panel listing the items just received, under the given parent; a tap on it closes it.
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
        GameObject panel = new GameObject("AwardPanel");
        panel.transform.SetParent(parent, false);
        // The Button and the CloseSelfUI both sit on the panel itself, so a tap anywhere on the
        // panel runs CloseSelf.
        panel.AddComponent<Button>().onClick.AddListener(panel.AddComponent<CloseSelfUI>().CloseSelf);
        foreach (AwardData award in awardList)
        {
            GameObject item = new GameObject("Award_" + award.PropID);
            item.transform.SetParent(panel.transform, false);
            // Each line is the prop's Item_Name, then " x" and the count; an award with PropNum 3
            // shows that item's name followed by " x3".
            item.AddComponent<Text>().text = PropDataList.GetInstance().GetPropdata(award.PropID).Item_Name + " x" + award.PropNum;
        }
    }

    public void ShowAward(List<AwardData> awardList, Transform parent, int type)
    {
        ShowAward(awardList, parent, (AwardType)type);
    }
}
