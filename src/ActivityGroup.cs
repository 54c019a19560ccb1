/*
 * Builds the scrolling row of activity tabs and keeps it in step with shop purchases. Start
 * subscribes a handler to the shop's success event, then a coroutine waits for the
 * "activity/Activity" bundle and requests either the activity list or the package list, with init
 * as the callback. On success UILayout rebuilds the row from ActivityDataList: it picks a prefab
 * per activity type, adds a tab, wires each tab's click to Selected and opens the first tab's
 * small panel. Update shows or hides the left and right edge markers from the scroll position.
 * OnDestroy removes the same handler that Start added and releases the bundle name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ActivityGroup : MonoBehaviour
{
    /// <summary>
    /// When true, the package list is requested, only the first entry becomes a tab, and a purchase
    /// closes the window through TestPackage and Close instead of rebuilding the row. It must not
    /// change after Start, because OnDestroy picks the handler to remove by the same test.
    /// </summary>
    public bool IsOnlyPackage = false;
    private UIGridPanel gridPanel;
    /// <summary>
    /// Filled from the children at the end of UILayout. Update, Selected and
    /// ActivityGroupLoginRewardItem read it.
    /// </summary>
    public ActivityGruopItem[] groupItems;
    public GameObject leftTag;
    public GameObject rightTag;
    RectTransform gridPanelRC;
    void Awake()
    {
        gridPanel = GetComponentInChildren<UIGridPanel>();
        // Cached in Awake so that Update, which runs later, can read the anchored position every
        // frame.
        gridPanelRC = gridPanel.transform as RectTransform;
    }
    void Start()
    {
        AssetResources.instance.AddAssetName("activity/Activity");
        if (IsOnlyPackage)
            WelroTro.Data.Shop.ShopDataList.GetInstance().successEventCallBack += TestPackage;
        else
            WelroTro.Data.Shop.ShopDataList.GetInstance().successEventCallBack += LayoutReset;
        // The purchase handler is attached before the list request starts, so a purchase made
        // while the list loads is still handled.
        StartCoroutine(LoadBundleThenRequestList());
    }
    void Update()
    {
        if (groupItems != null && groupItems.Length > 0)
        {
            // Both markers are shown first and then each is hidden by its own edge test, so a
            // position that passes both tests hides both markers.
            leftTag.SetActive(true);
            rightTag.SetActive(true);
            //这里是固定写的 主要式可以滑动的范围
            if (gridPanelRC.anchoredPosition.x > -10)
            {
                leftTag.SetActive(false);
            }
            // Worked example: with 5 tabs the limit is 0 - 1150 + 1080 + 12 = -58, so the right
            // marker hides once the anchored x drops below -58.
            int _MaxRight = 0 - (230 * groupItems.Length) + 1080 + 12;
            if (gridPanelRC.anchoredPosition.x < _MaxRight)
            {
                rightTag.SetActive(false);
            }
        }
        
    }

    void OnDestroy()
    {
        // Passes -1 to the HTTP helper and releases the "activity" bundle name that Start
        // registered.
        LinesGameHttpByPhp.GetInstance().ActivityCheckEvent(-1);
        AssetResources.instance.RemoveUseAsseteName("activity");
        if (IsOnlyPackage)
            WelroTro.Data.Shop.ShopDataList.GetInstance().successEventCallBack -= TestPackage;
        else
            WelroTro.Data.Shop.ShopDataList.GetInstance().successEventCallBack -= LayoutReset;
    }

    /// <summary>
    /// yield return 0 resumes on the next frame, so the bundle is polled once per frame until its
    /// request is done.
    /// </summary>
    private IEnumerator LoadBundleThenRequestList()
    {
        AssetResources.instance.LoadAssetBundleByName("activity/Activity");
        while (!AssetResources.instance.IsRequestDone("activity/Activity"))
        {
            yield return 0;
        }
        AssetResources.instance.AutoPreLoadAssets();
        if (!IsOnlyPackage)
            LinesGameHttpByPhp.GetInstance().GetActivityListByPHP(init);
        else
            LinesGameHttpByPhp.GetInstance().GetPackageListByPHP(init);
        // Called right after the list request is issued.
        NetLoading.GetInstance().ShowLoading();
    }

    /// <summary>
    /// On failure the row is left as it was and no layout runs.
    /// </summary>
    public void init(bool isSuccess)
    {
        if (isSuccess)
        {
            UILayout();
        }
    }

    public void UILayout()
    {
        // The grid is cleared before the rebuild, because LayoutReset can call this again on a row
        // that already has tabs.
        gridPanel.CleanElement(false);
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            ActivityData _CurrentData = ActivityDataList.GetInstance().ActivityList[i];

            string _ResPath = null;
            if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Shop)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupShopItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Notice)
            {
                _ResPath = "Prefabs/ActivityGroupNoticeItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Login)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupDailyLoginItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Task)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupTaskItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Chengqi)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupChengqiItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Hualun)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupHualunItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Recharge)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupRechargeItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_Monthly)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupMonthlyItem";
            }
            else if (_CurrentData.Activity_Type == ActivityData.ActivityType.Type_ShakeTree)
            {
                _ResPath = "Prefabs/Activity/GroupItem/ActivityGroupShakeTreeItem";
            }
            // An activity type with no prefab mapping ends the whole loop, so no later entries get
            // a tab even if their types are known.
            if (_ResPath == null)
            {
                break;
            }
            GameObject itemPrefab = Resources.Load(_ResPath) as GameObject;

            // The grid's prefab is set before every AddElementWidth call because each row can be a
            // different item type.
            gridPanel.SlidingGrid = itemPrefab.transform;
            Transform itemTrans = gridPanel.AddElementWidth();

            ActivityGruopItem item = itemTrans.GetComponent<ActivityGruopItem>();
            // Selected goes first: it removes the open panel before the tab's own listener opens the new one.
            item.btn.onClick.AddListener(() => { Selected(item.Index); });
            item.InitItemData(_CurrentData);
            // The listener at the click handler captures item rather than i and reads Index only
            // when clicked, so setting Index after wiring the listener still selects the right
            // tab.
            item.Index = i;
            if (i == 0)
            {
                // A small panel left open from an earlier layout is destroyed before the first tab
                // opens its own panel. This keeps only one panel on screen.
                GameObject leftoverPanel = GameObject.FindWithTag("ActivityCenterSmallPanel");
                if (leftoverPanel != null)
                    Destroy(leftoverPanel);
                itemTrans.GetComponent<ActivityGruopItem>().PopActivityPanel(_CurrentData);
            }
            // In package mode the row stops after its first entry.
            if (IsOnlyPackage)
                break;
        }
        groupItems = GetComponentsInChildren<ActivityGruopItem>();
        // isFrist is true here, so the panel just opened by the first tab is kept and no click
        // sound plays.
        if (groupItems.Length > 0)
            Selected(0, true);
    }

    /// <summary>
    /// A user click (isFrist false) destroys the open small panel and plays the click sound. The
    /// tab at index then takes the selected state and every other tab takes the normal state.
    /// </summary>
    public void Selected(int index, bool isFrist = false)
    {
        Debug.Log("selected");
        if (!isFrist)
        {
            Destroy(GameObject.FindWithTag("ActivityCenterSmallPanel"));
            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
        }
        for (int i = 0; i < groupItems.Length; i++)
        {
            if (i == index)
                groupItems[i].SelectedState();
            else
                groupItems[i].NormalState();
        }
    }


    /// <summary>
    /// Runs on every successful shop purchase outside package mode. It shows the loading indicator
    /// and requests the same list again, and init rebuilds the row.
    /// </summary>
    public void LayoutReset(WelroTro.Data.Shop.ShopData shopData)
    {
        NetLoading.GetInstance().ShowLoading();
        if (!IsOnlyPackage)
            LinesGameHttpByPhp.GetInstance().GetActivityListByPHP(init);
        else
            LinesGameHttpByPhp.GetInstance().GetPackageListByPHP(init);
    }

    /// <summary>
    /// Runs after a purchase in package mode. It asks the server for a check and then calls Close.
    /// </summary>
    public void TestPackage(WelroTro.Data.Shop.ShopData shopData)
    {
        NetLoading.GetInstance().ShowLoading();
        LinesGameHttpByPhp.GetInstance().CheckServelMessage(Close);
    }
    /// <summary>
    /// isSuccess is ignored. The loading indicator is ended and the object two levels up is
    /// destroyed, which takes this object down with it and runs OnDestroy.
    /// </summary>
    public void Close(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        Destroy(transform.parent.parent.gameObject);
    }
}
