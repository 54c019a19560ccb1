/*
 * A tab for a shop item offered as an activity. It reads its name and icon from activityShopData
 * instead of the activity fields. InitItemData turns status 1 into 2 when IsActivationByToday is
 * false, without checking whether the activity is finished. Opening the panel always clears red
 * and saves today. The panel reports a purchase through ActivityCallback, and that callback buys
 * the item through ShopDataList. ShopDataList is the same singleton whose success event
 * ActivityGroup listens to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;
using WelroTro.Data.Shop;

public class ActivityGroupShopItem : ActivityGruopItem
{
    public ActivityShop data;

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
        this.data = (ActivityShop)data;
        Name.text = this.data.activityShopData.Item_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.activityShopData.Item_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Worked example: status 1 with IsActivationByToday false becomes 2, so no red dot shows.
        // Status 1 with it true stays 1. Other statuses are unchanged.
        if (this.data.Activity_Status == 1)
        {
            if (IsActivationByToday())
                this.data.Activity_Status = 1;
            else
                this.data.Activity_Status = 2;
        }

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
            // Takes the icon again from the shop item data, matching the first assignment in
            // InitItemData.
            Icon.sprite = WelrotroSprite.LoadSprite(data.activityShopData.Item_IconFileName, "Activity");
        }
    }

    /// <summary>
    /// 弹出小面板
    /// </summary>
    public override void PopActivityPanel(ActivityData data)
    {
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityShopSmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;

        //把 按钮列表 绘制到 大面板的 上面
        panel.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityShopSmallPanel activity = panel.GetComponent<ActivityShopSmallPanel>();
        activity.Init((ActivityShop)data);
        // The purchase callback is set after Init, so anything Init triggers does not reach it.
        activity.ActivityCallback = PopActivityShopCallBack;
        IsActivation(2);
        SaveActivationByToday();
    }

    public void PopActivityShopCallBack(ActivityShop data)
    {
       
        // Buys a quantity of 1 at the item's spend value and passes false as the last argument.
        ShopDataList.GetInstance().BuyCallBack(data.activityShopData, 1, data.activityShopData.Item_SpendData.Value, false);
    }
}
