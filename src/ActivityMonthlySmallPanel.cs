/*
 * Shows the monthly-card activity with one action button whose role follows data.state. After the
 * background bundle loads, the monthly status is fetched and ShowState picks the view. State 1
 * sends the player to the monthly shop, 2 lets them claim the reward, and 3 shows the disabled
 * button as already claimed. A successful claim switches to state 3 and recomputes the red tag for
 * the owning list entry.
 */
using UnityEngine;
using WelroTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.HttpCommand;
using WelroTro.Data.Shop;

public class ActivityMonthlySmallPanel : MonoBehaviour {

    private Image bg;
    public Button btn;
    public Button DisEnablebtn;
    public Text btnText;
    public ActivityMonthlyData data;
    private UIGridPanel gridPanel;
    private string bundleName;

    public delegate void ActivityRedTagEvent(int state);

    public ActivityRedTagEvent RedTagEventCallback;

    void Awake()
    {
        bg = transform.FindChild("Image").GetComponent<Image>();
        bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(bundleName);
    }    

    public void Init(ActivityMonthlyData data)
    {
        this.data = data;
        bg.sprite = WelrotroSprite.LoadSprite(this.data.Activity_ImageFileName, "ActivityBg");
        StartCoroutine(LoadSpriteAndShow());
        NetLoading.GetInstance().ShowLoading();
    }

    private IEnumerator LoadSpriteAndShow()
    {
        bundleName = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        AssetResources.instance.AddAssetName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        if (bg != null)
        {
            bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }
        // The indicator opened in Init is closed here, and a new one is opened around the status
        // request; ShowState closes it.
        NetLoading.GetInstance().EndLoading();
        LinesGameHttpByPhp.GetInstance().GetActivityMonthlyStatusByPHP(new CommandDelegateGameCallBack(ShowState));
        NetLoading.GetInstance().ShowLoading();
    }

    private void ShowState( bool isSuccess )
    {
        NetLoading.GetInstance().EndLoading();
        // The view is chosen from this.data, not from isSuccess. A state outside 1 to 3 leaves the
        // buttons as they are.
        if(data.state == 1)
        {
            UnFinishState();
        }else if(data.state == 2)
        {
            FinishState();
        }else if(data.state == 3)
        {
            OnFinishState();
        }
    }

    public void UnFinishState()
    {
        btn.gameObject.SetActive(true);
        btn.enabled = true;
        btn.GetComponent<UIButtonAnimation>().animationEnable = true;
        // Listeners are removed before the new one is added, so moving between states 1 and 2
        // leaves exactly one handler on the button.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(GoMonthlyScene);
        DisEnablebtn.gameObject.SetActive(false);
    }

    public void FinishState()
    {
        btn.gameObject.SetActive(true);
        btn.enabled = true;
        btn.GetComponent<UIButtonAnimation>().animationEnable = true;
        btnText.text = "领取奖励";
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(ReceiveReward);
        DisEnablebtn.gameObject.SetActive(false);
    }

    public void OnFinishState()
    {
        btn.gameObject.SetActive(false);
        DisEnablebtn.gameObject.SetActive(true);

    }

    public void GoMonthlyScene()
    {
        // Destroys the parent object, which removes this panel together with its container, before
        // opening the shop on the CanvasMainMap canvas.
        Destroy(this.transform.parent.gameObject);
        VipShopMain.OpenShopPanel("CanvasMainMap", ShopType.Type_Monthly, null, WelroTro.Data.PlayerData.PropData.PropID.ID_None);
        TalkDataManager.getInstance().EventWithLevel("ClickActivityMonthlyFunButton");
    }

    public void ReceiveReward()
    {
        LinesGameHttpByPhp.GetInstance().ReceiveActivityMonthlyByPHP(new CommandDelegateGameCallBack(ReceiveRewardSuccess));
        NetLoading.GetInstance().ShowLoading();
    }

    private void ReceiveRewardSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            OnFinishState();
            // The 3 is written to this.data, while CheckRedTag reads the Type_Monthly entry of
            // ActivityDataList.
            data.state = 3;
            CheckRedTag();
        }
    }

    public void CheckRedTag()
    {
        // The tag is on (1) only while the monthly entry is in state 2, meaning claimable but not
        // yet claimed. States 1 and 3 give 2.
        int state = 2;
        ActivityData data = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            data = ActivityDataList.GetInstance().ActivityList[i];
            if (data.Activity_Type == ActivityData.ActivityType.Type_Monthly)
            {
                break;
            }
        }
        if (data != null)
        {
            ActivityMonthlyData monthlyData = (ActivityMonthlyData)data;
            if (monthlyData.state == 2)
            {
                state = 1;
            }
        }
        if(RedTagEventCallback != null)
        {
            RedTagEventCallback(state);
        }
    }
}
