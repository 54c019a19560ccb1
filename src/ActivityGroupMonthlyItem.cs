/*
 * A tab for monthly activities, built the same way as the Hualun tab. It shows red when
 * IsActivationByToday holds and the activity is not finished, and otherwise it shows the stored
 * status. It gives its small panel IsActivation as the red-dot callback. After opening, it clears
 * red only when IsActivationByToday holds and the status is not 1, and then it saves today.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;

public class ActivityGroupMonthlyItem : ActivityGruopItem
{
    public ActivityMonthlyData data;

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
        this.data = (ActivityMonthlyData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Worked example: IsActivationByToday true and Activity_IsFinish 0 gives IsActivation(1).
        // Activity_IsFinish 2 falls back to the stored status.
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
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityMonthlySmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;

        //把 按钮列表 绘制到 大面板的 上面
        panel.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityMonthlySmallPanel activity = panel.GetComponent<ActivityMonthlySmallPanel>();
        // Assigned before Init, so the panel can already update this tab's red dot while Init
        // runs.
        activity.RedTagEventCallback = IsActivation;
        activity.Init((ActivityMonthlyData)data);

        // A status 1 activity keeps its red dot after being opened, and today is saved either way.
        if (IsActivationByToday() && this.data.Activity_Status != 1)
            IsActivation(2);

        SaveActivationByToday();
    }
}
