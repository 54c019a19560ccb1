/*
 * A tab for recharge activities. Its red logic is the same as the Hualun tab's. Its small panel,
 * though, comes from an asset bundle named by the activity data and not from Resources. Clicking
 * shows the loading indicator and starts a coroutine that registers and loads the bundle and waits
 * for it. The coroutine then ends the indicator, builds the panel above the scroll, and wires
 * IsActivation as the panel's red-dot callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;
using System;

public class ActivityGroupRechargeItem : ActivityGruopItem
{
    public ActivityRechargeData data;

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
        this.data = (ActivityRechargeData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Worked example: IsActivationByToday true and Activity_IsFinish 1 gives IsActivation(1).
        // Otherwise the stored status is used.
        if (IsActivationByToday() && data.Activity_IsFinish != 2)
            IsActivation(1);
        else
        {
            IsActivation(this.data.Activity_Status);
        }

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
        // The indicator stays up until the coroutine finds the bundle request done.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());
    }

    IEnumerator LoadSmallPanelPrefabAndShow()
    {
        // Worked example: Activity_PrefabFilaName "A" gives the bundle name "activity/A". The name
        // is registered before the load starts.
        string bundleName = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.AddAssetName(bundleName);
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        NetLoading.GetInstance().EndLoading();
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        // The main asset is cast straight to GameObject, so a bundle whose main asset is not a
        // GameObject throws here.
        GameObject prefab = (GameObject)AssetResources.instance.GetContentsByMainAssete<UnityEngine.Object>(bundleName, string.Empty);
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;

        //把 按钮列表 绘制到 大面板的 上面
        panel.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityRechargeSmallPanel activity = panel.GetComponent<ActivityRechargeSmallPanel>();
        activity.RedTagEventCallback = IsActivation;
        activity.Init(data);
        // A status 1 activity keeps its red dot after being opened, and today is saved either way.
        if (IsActivationByToday() && data.Activity_Status != 1)
            IsActivation(2);

        SaveActivationByToday();
    }
}
