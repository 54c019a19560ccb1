/*
 * Shows one task-type entry in the activity list and opens its detail panel when clicked. It
 * reuses the base class's once-per-day check and red tag, and also writes the red-tag state onto
 * the task data. The tag is forced on when the entry has not been opened today and
 * Activity_IsFinish is not 2. Otherwise the data's Activity_Status decides. Opening the panel
 * clears the tag and saves today's date.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro;

public class ActivityGroupTaskItem : ActivityGruopItem
{
    public ActivityTaskData data;
    void Start()
    {

    }

    /// <summary>
    /// Status 1 shows the tag and any other value hides it. The same choice is copied into
    /// Activity_IsShowRed so the data object carries it too.
    /// </summary>
    public override void IsActivation(int status)
    {
        base.IsActivation(status);
        if(status == 1)
        {
            data.Activity_IsShowRed = true;
        }else
        {
            data.Activity_IsShowRed = false;
        }
    }

    public override void InitItemData(ActivityData data)
    {
        this.data = (ActivityTaskData)data;
        Name.text = this.data.Activity_Name;
        Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
        // The sprite set above may not be available until the shared activity bundle finishes
        // loading, so this coroutine sets it again afterward.
        StartCoroutine(LoadSpriteAndShow());
        if(IsActivationByToday() && data.Activity_IsFinish != 2)
        {
            IsActivation(1);
        }else
        {
            IsActivation(this.data.Activity_Status);
        }
        btn.onClick.AddListener(delegate
        {
            PopActivityPanel(this.data);
        });
    }

    private IEnumerator LoadSpriteAndShow()
    {
        string bundleName = "activity/Activity";
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        if (Icon != null && this.data != null)
            Icon.sprite = WelrotroSprite.LoadSprite(this.data.Activity_IconFileName, "Activity");
    }

    public override void PopActivityPanel(ActivityData data)
    {
        RectTransform scrollRect = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Activity/SmallPanel/ActivityTaskSmallPanel") as GameObject;
        GameObject panel = Instantiate(prefab) as GameObject;
        panel.transform.SetParent(scrollRect.parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = prefab.transform.localPosition;
        ActivityTaskSmallPanel activity = panel.GetComponent<ActivityTaskSmallPanel>();
        // Lets the small panel change this entry's red tag through IsActivation after the player
        // acts in it.
        activity.RedTagEventCallback = new ActivityTaskSmallPanel.ActivityRedTagEvent(IsActivation);
        activity.Init((ActivityTaskData)data);
        // The tag is hidden here only when the entry was not yet opened today and its status is
        // not 1. A status of 1 keeps it lit.
        if(IsActivationByToday() && this.data.Activity_Status != 1)
        {
            IsActivation(2);
        }
        // The date is saved after the check above, so the first open of the day still sees
        // IsActivationByToday return true.
        SaveActivationByToday();
    }
}
