/*
 * A tab for shake-tree activities. It has no IsActivation override, so the red state comes only
 * from the base class and the stored status. Clicking shows the loading indicator and starts a
 * coroutine. The coroutine loads the bundle named "activity/" plus Activity_PrefabFilaName, builds
 * the panel above the scroll and initialises it. No red-dot callback is passed and today is not
 * saved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;
using System;

public class ActivityGroupShakeTreeItem : ActivityGruopItem
{
    public ActivityShakeTreeData data;

    void Start()
    {
    }

    public override void InitItemData(ActivityData data)
    {
        // The cast throws if the data is not ActivityShakeTreeData.
        this.data = (ActivityShakeTreeData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());

        // Uses the stored status directly, with no check of today.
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
        // The indicator is ended only at the end of the coroutine, after the panel has been built.
        NetLoading.GetInstance().ShowLoading();
        StartCoroutine(LoadSmallPanelPrefabAndShow());

    }

    IEnumerator LoadSmallPanelPrefabAndShow()
    {
        // Here the bundle load is requested before its name is registered, the reverse of the
        // recharge tab's order.
        string bundleName = "activity/" + data.Activity_PrefabFilaName;
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        AssetResources.instance.AddAssetName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = (GameObject)AssetResources.instance.GetContentsByMainAssete<UnityEngine.Object>(bundleName, string.Empty);
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;
        // Taking the scroll's sibling index moves the scroll one place later, so it draws over the
        // new panel.
        panel.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityShakeTreeSmallPanel activity = panel.GetComponent<ActivityShakeTreeSmallPanel>();
        activity.Init(data);
        NetLoading.GetInstance().EndLoading();
    }
}
