/*
 * Shows the Hualun sign-in activity: a background image from an asset bundle and a grid of per-day
 * sign rewards that are claimed one at a time. Init starts the bundle load and a loading
 * indicator. Once the bundle is ready, the coroutine requests the sign list from the server, and
 * its callback rebuilds the grid from the Type_Hualun entry in ActivityDataList. Clicking a reward
 * in state 2 claims it. A successful claim sets it to 3 and recomputes the red tag, which
 * RedTagEventCallback passes back to the owning list entry.
 */
using UnityEngine;
using WelroTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.HttpCommand;

public class ActivityHualunSmallPanel : MonoBehaviour {

    private Image bg;
    private Button btn;
    private Text btnText;
    public Text SignNum;
    public ActivityHualunData data;
    private UIGridPanel gridPanel;
    private string bundleName;

    public delegate void ActivityRedTagEvent(int state);

    public ActivityRedTagEvent RedTagEventCallback;

    void Awake()
    {
        // FindChild looks only at direct children named BGImage. The image stays hidden until its
        // bundle has loaded.
        bg = transform.FindChild("BGImage").GetComponent<Image>();
        btn = GetComponentInChildren<Button>();
        bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Releases the bundle name that LoadSpriteAndShow registered.
        AssetResources.instance.RemoveUseAsseteName(bundleName);
    }    

    public void Init(ActivityHualunData data)
    {
        this.data = data;
        bg.sprite = WelrotroSprite.LoadSprite(this.data.Activity_ImageFileName, "ActivityBg");
        StartCoroutine(LoadSpriteAndShow());
        NetLoading.GetInstance().ShowLoading();
    }

    private IEnumerator LoadSpriteAndShow()
    {
        bundleName = "activity/"+data.Activity_ImageFileName;
        // Registers the bundle as in use before loading it, so OnDestroy can release it later.
        AssetResources.instance.AddAssetName(bundleName);
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        if (bg != null)
        {
            bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }
        // The grid is looked up before the request is sent, so it is set by the time InitSignData
        // runs.
        gridPanel = GetComponentInChildren<UIGridPanel>();
        LinesGameHttpByPhp.GetInstance().GetActivitySignListByPhp(new CommandDelegateGameCallBack(InitSignData));
    }

    private void InitSignData( bool isSuccess )
    {
        // The grid is rebuilt whether or not the request succeeded, from whatever ActivityDataList
        // holds at that point.
        NetLoading.GetInstance().EndLoading();
        ShowSignDataByVertical();
    }

    public void ShowSignDataByVertical()
    {
        ActivityData hualunData = null;
        for(int i=0;i<ActivityDataList.GetInstance().ActivityList.Count;i++)
        {
            hualunData = ActivityDataList.GetInstance().ActivityList[i];
            if(hualunData.Activity_Type == ActivityData.ActivityType.Type_Hualun)
            {
                break;
            }
        }
        if(hualunData!=null)
        {
            ActivityHualunData data = (ActivityHualunData)hualunData;
            SignNum.text = data.signDayNum +"/"+data.signDayMax;
            SignData item;
            Transform child = null;
            gridPanel.CleanElement(false);
            for (int i = 0; i < data.SignRewardDatas.Count; i++)
            {
                item = data.SignRewardDatas[i];
                child = gridPanel.AddElementWidth();
                SignItem signItem = child.GetComponent<SignItem>();
                signItem.InitItemData(item);
                // signItem is declared inside the loop, so each closure captures its own element
                // and each button claims its own day.
                signItem.btn.onClick.AddListener(delegate
                {
                    ReceiveFinish(signItem);
                });
            }
        }
    }

    public void ReceiveFinish(SignItem item)
    {
        // Only state 2 can be claimed; a click in any other state does nothing.
        if (item.data.State != 2)
            return;
        // Kept in a field because the server callback receives only a success flag and cannot tell
        // which item was claimed.
        this.item = item;
        LinesGameHttpByPhp.GetInstance().ReceiveActivitySignRewardByPhp(new CommandDelegateGameCallBack(ReceiveSuccess), item.data.DayNum);
        NetLoading.GetInstance().ShowLoading();
    }

    SignItem item;
    private void ReceiveSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            item.data.State = 3;
            item.OnFinishState();
            CheckRedTag();
        }
    }

    public void CheckRedTag()
    {
        // Starts at 2, meaning no tag, and becomes 1 as soon as any sign reward is still in state
        // 2. Example: rewards in states 3, 2, 1 give 1, and rewards all in state 3 give 2.
        int state = 2;
        ActivityData hualunData = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            hualunData = ActivityDataList.GetInstance().ActivityList[i];
            if (hualunData.Activity_Type == ActivityData.ActivityType.Type_Hualun)
            {
                break;
            }
        }
        if (hualunData != null)
        {
            ActivityHualunData data = (ActivityHualunData)hualunData;
            SignData item;
            for (int i = 0; i < data.SignRewardDatas.Count; i++)
            {
                item = data.SignRewardDatas[i];
                if (item.State == 2)
                {
                    state = 1;
                    break;
                }
            }
        }
        if(RedTagEventCallback != null)
        {
            RedTagEventCallback(state);
        }
    }
}
