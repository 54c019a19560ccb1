/*
 * A tab for Chengqi activities. InitItemData casts its data to ActivityChengqiData, fills in the
 * name and icon, and loads the icon again once the shared bundle is ready. It turns status 1 into
 * 2 unless IsActivationByToday holds and the activity is not finished, and it opens the small
 * panel on click. The IsActivation override copies the red-dot state into the data. Opening the
 * panel clears the red state and records today through SaveActivationByToday.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using WelroTro;
using UnityEngine.Events;

public class ActivityGroupChengqiItem : ActivityGruopItem
{
    public ActivityChengqiData data;

    void Start()
    {
    }

    public override void IsActivation(int status)
    {
        // Status 1 sets Activity_IsShowRed, and any other value clears it. The data must already
        // be assigned, so InitItemData sets it before calling this method.
        base.IsActivation(status);
        if (status == 1)
            data.Activity_IsShowRed = true;
        else
            data.Activity_IsShowRed = false;
    }

    public override void InitItemData(ActivityData data)
    {
        // The cast throws if the tab is given data of a different activity type.
        this.data = (ActivityChengqiData)data;
        Name.text = this.data.Activity_Name;
        // The sprite is set now and set again by the coroutine after the bundle request finishes.
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        StartCoroutine(LoadSpriteAndShow());
        // Worked example: status 1, IsActivationByToday true and Activity_IsFinish 0 keeps status
        // 1, so the red dot shows. Activity_IsFinish 2, or IsActivationByToday false, sets status
        // 2. Any status other than 1 is left as it is.
        if (this.data.Activity_Status == 1)
        {
            if (IsActivationByToday() && data.Activity_IsFinish != 2)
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
        // Needs an object named "ActivityGridScroll" in the scene. The panel is placed under that
        // object's parent.
        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityChengqiSmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(promptTrans.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        // Scale and local position are reset to the prefab's values after reparenting.
        panel.transform.localPosition = prefab.transform.localPosition;

        //把 按钮列表 绘制到 大面板的 上面
        panel.transform.SetSiblingIndex(promptTrans.GetSiblingIndex());

        ActivityChengqiSmallPanel activity = panel.GetComponent<ActivityChengqiSmallPanel>();
        activity.Init((ActivityChengqiData)data);

        // Opening always clears the red state, and then today is saved for IsActivationByToday to
        // read on the next build.
        IsActivation(2);
        SaveActivationByToday();
    }
}
