/*
 * A tab for notices. It has no IsActivation override, so only the base class's state is applied
 * and nothing is written back to the data. InitItemData casts the data to ActivityNotice, fills in
 * the name and icon, shows the stored status, and opens the notice panel on click. The panel is
 * placed under the scroll's parent and initialised. It is not reordered, and no red state or today
 * record is changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;
using WelroTro.Data.Shop;

public class ActivityGroupNoticeItem : ActivityGruopItem
{
    public ActivityNotice data;

    void Start()
    {
    }

    public override void InitItemData(ActivityData data)
    {
        // The cast throws if the data is not an ActivityNotice.
        this.data = (ActivityNotice)data;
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
        // Skips the second sprite assignment if Icon or data is null after the wait.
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
        // Needs an object named "ActivityGridScroll" in the scene. The panel goes under that
        // object's parent.
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityNoticeSmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;

        ActivityNoticeSmallPanel activity = panel.GetComponent<ActivityNoticeSmallPanel>();
        activity.Init((ActivityNotice)data);
    }
}
