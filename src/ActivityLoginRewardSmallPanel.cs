/*
 * Shows the login-reward activity: a background from an asset bundle and the LoginItem slots found
 * among the panel's children. After the bundle loads, the login reward list is requested. On
 * success, each slot is bound to the reward for its LoginDay and given this panel to call back
 * into. CheckRedTag reports two red-tag states: one covering all slots through
 * RedTagEventCallback, and one for the second reward entry alone through
 * ChengqiRedTagEventCallback.
 */
using UnityEngine;
using WelroTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class ActivityLoginRewardSmallPanel : MonoBehaviour
{
    private Image bg;
    private Button btn;
    private Text btnText;
    public ActivityLoginRewardData data;
    private LoginItem[] loginItems;
    private string bundleName;

    public delegate void ActivityRedTagEvent(int state);

    public ActivityRedTagEvent RedTagEventCallback;
    public ActivityRedTagEvent ChengqiRedTagEventCallback;

    void Awake()
    {
        // GetComponentInChildren also searches this object itself, so bg is the first Image found
        // on this object or below it.
        bg = GetComponentInChildren<Image>();
        btn = GetComponentInChildren<Button>();
        loginItems = GetComponentsInChildren<LoginItem>();
        bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(bundleName);
    }

    public void Init(ActivityLoginRewardData data)
    {
        this.data = data;
        bg.sprite = WelrotroSprite.LoadSprite(this.data.Activity_ImageFileName, "ActivityBg");
        StartCoroutine(LoadSpriteAndShow());
        NetLoading.GetInstance().ShowLoading();
        TalkDataManager.getInstance().TalkData(data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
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
        // Layout runs only after the background is ready, and it closes the loading indicator
        // opened in Init.
        LinesGameHttpByPhp.GetInstance().GetLoginRewardByPHP(new CommandDelegateGameCallBack(Layout));
    }

    private void Layout(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            ActivityData loginData = null;
            for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
            {
                loginData = ActivityDataList.GetInstance().ActivityList[i];
                if (loginData.Activity_Type == ActivityData.ActivityType.Type_Login)
                {
                    break;
                }
            }
            if (loginData != null)
            {
                ActivityLoginRewardData data = (ActivityLoginRewardData)loginData;
                LoginRewardData item = null;
                for (int i = 0; i < loginItems.Length; i++)
                {
                    // LoginDay counts from 1, so LoginDay 1 reads index 0 and LoginDay 7 reads
                    // index 6. Each slot's LoginDay must therefore lie between 1 and the list's
                    // count.
                    item = data.LoginRewardDatas[(loginItems[i].LoginDay-1)];
                    loginItems[i].init(item);
                    // Lets each item call CheckRedTag after a claim.
                    loginItems[i].parentPanel = this;
                }
            }
        }
    }

    public void ClickRewardButton(int dayNumber)
    {

    }

    public void CheckRedTag()
    {
        // First pass: the tag is on (1) if any slot's reward has curState 1 and the player's login
        // count has reached its DayID; otherwise it stays 2. Example: loginDayNum 3 and a slot
        // with DayID 2 and curState 1 give 1.
        int state = 2;
        ActivityData loginData = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            loginData = ActivityDataList.GetInstance().ActivityList[i];
            if (loginData.Activity_Type == ActivityData.ActivityType.Type_Login)
            {
                break;
            }
        }
        if (loginData != null)
        {
            ActivityLoginRewardData data = (ActivityLoginRewardData)loginData;
            LoginRewardData rewardItem = null;
            for (int i = 0; i < loginItems.Length; i++)
            {
                rewardItem = data.LoginRewardDatas[(loginItems[i].LoginDay - 1)];
                if (rewardItem.curState == 1 && PlayerInfo.instance.playerData.loginDayNum >= rewardItem.DayID)
                {
                    state = 1;
                    break;
                }
            }
        }
        if (RedTagEventCallback != null)
        {
            RedTagEventCallback(state);
        }
        // Second pass applies the same test to LoginRewardDatas[1] alone, the second entry, and
        // reports the result separately. The list must hold at least two entries.
        state = 2;
        loginData = null;
        for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
        {
            loginData = ActivityDataList.GetInstance().ActivityList[i];
            if (loginData.Activity_Type == ActivityData.ActivityType.Type_Login)
            {
                break;
            }
        }
        if (loginData != null)
        {
            ActivityLoginRewardData data = (ActivityLoginRewardData)loginData;
            LoginRewardData rewardItem = null;
            rewardItem = data.LoginRewardDatas[(1)];
            if (rewardItem.curState == 1 && PlayerInfo.instance.playerData.loginDayNum >= rewardItem.DayID)
            {
                state = 1;
            }
        }
        if (ChengqiRedTagEventCallback != null)
        {
            ChengqiRedTagEventCallback(state);
        }
    }
}
