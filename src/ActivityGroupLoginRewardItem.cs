/*
 * A tab for login-reward activities. InitItemData casts the data, fills in the name and icon, and
 * shows the stored status as is, with no check of today. On click it opens its small panel with
 * IsActivation as the red-dot callback. It then finds the ActivityGroup and hands the panel the
 * Chengqi tab's IsActivation too, so the panel can change that tab's red dot as well. Unlike most
 * other tabs, it neither reorders the panel's sibling index nor saves today.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;
using WelroTro.Data.Shop;

public class ActivityGroupLoginRewardItem : ActivityGruopItem
{
    public ActivityLoginRewardData data;

    void Start()
    {
    }

    public override void IsActivation(int status)
    {
        // Status 1 sets Activity_IsShowRed, and any other value clears it. The data field must be
        // set before this runs.
        base.IsActivation(status);
        if (status == 1)
            data.Activity_IsShowRed = true;
        else
            data.Activity_IsShowRed = false;
    }

    public override void InitItemData(ActivityData data)
    {
        this.data = (ActivityLoginRewardData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());

        IsActivation(this.data.Activity_Status);
        btn.onClick.AddListener(delegate ()
        {
            PopActivityPanel(this.data);
        });
    }

    IEnumerator LoadSpriteAndShow()
    {
        string bundleName = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        if ((Icon != null) && (data != null))
        {
            Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");
        }
    }
    /// <summary>
    /// 弹出小面板
    /// </summary>
    public override void PopActivityPanel(ActivityData data)
    {
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityDailyLoginSmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;

        // The prefab loaded above must carry ActivityLoginRewardSmallPanel.
        ActivityLoginRewardSmallPanel activity = panel.GetComponent<ActivityLoginRewardSmallPanel>();
        activity.RedTagEventCallback = IsActivation;
        activity.Init((ActivityLoginRewardData)data);

        // Needs an object named "ActivityGroup" and reads the groupItems it last stored.
        ActivityGroup activity_Group = GameObject.Find("ActivityGroup").GetComponent<ActivityGroup>();
        for (int i = 0; i < activity_Group.groupItems.Length; i++)
        {
            // Matches by the clone name that Instantiate gives the Chengqi prefab. Only the first
            // match is used, and if no tab matches, ChengqiRedTagEventCallback is not assigned.
            if (activity_Group.groupItems[i].name == "ActivityGroupChengqiItem(Clone)")
            {
                activity.ChengqiRedTagEventCallback = activity_Group.groupItems[i].IsActivation;
                break;
            }
        }
    }
}
