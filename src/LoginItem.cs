/*
 * Shows one day of the login-reward activity: a grid of that day's rewards and a claim button
 * whose visibility follows the player's login count and the reward's curState. The parent panel
 * binds the data through init and sets parentPanel. Clicking the button claims that day on the
 * server. On success, the rewards are added to the player and shown in a popup, the day is marked
 * claimed, and the parent recomputes its red tags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class LoginItem : MonoBehaviour {

    public Button btn;
    public GameObject UnFinishGO;//没有达成条件
    public GameObject FinishIcon;//已领取
    public int LoginDay;
    private UIGridPanel gridPanel;
    public LoginRewardData data;
    public ActivityLoginRewardSmallPanel parentPanel;

    void Start()
    {
        // gridPanel is set only here, so Start must have run before init is called.
        gridPanel = GetComponentInChildren<UIGridPanel>();
        btn.onClick.AddListener(ReceiveRewardCallBack);
    }

    public void init(LoginRewardData data)
    {
        this.data = data;
        gridPanel.CleanElement(false);
        RewardData rewardData;
        Transform child;
        for (int i = 0; i < data.LoginRewardDatas.Count; i++)
        {
            rewardData = data.LoginRewardDatas[i];
            child = gridPanel.AddElementWidth();
            LoginRewardItem rewardItem = child.GetComponent<LoginRewardItem>();
            rewardItem.Init(rewardData);
        }   
        // There are three views. A login count below DayID shows the locked view; otherwise
        // curState 1 shows the claim button, and any other curState shows the claimed view.
        // Example: DayID 3 with loginDayNum 2 is locked, and with loginDayNum 5 and curState 1 it
        // can be claimed.
        if(PlayerInfo.instance.playerData.loginDayNum < data.DayID)
        {
            UnFinishState();
        }else
        {
            if(data.curState == 1)
            {
                FinishState();
            }else
            {
                OnFinishState();
            }
        }
    }
	
    //没有达成领取条件
    public void UnFinishState()
    {
        btn.gameObject.SetActive(false);
        UnFinishGO.SetActive(true);
        FinishIcon.SetActive(false);
    }

    //达成领取条件,但还没有领取
    public void FinishState()
    {
        btn.gameObject.SetActive(true);
        UnFinishGO.SetActive(false);
        FinishIcon.SetActive(false);
    }

    //已领取奖励
    public void OnFinishState()
    {
        btn.gameObject.SetActive(false);
        UnFinishGO.SetActive(false);
        FinishIcon.SetActive(true);
    }

    private void ReceiveRewardCallBack()
    {
        // The request sends LoginDay, the slot's configured day, rather than data.DayID.
        LinesGameHttpByPhp.GetInstance().ReceiveLoginRewardByPHP(new CommandDelegateGameCallBack(ReceiveRewardSuccess),LoginDay);
        NetLoading.GetInstance().ShowLoading();
        TalkDataManager.getInstance().EventWithLevel("ClickActivityLoginFunButton"+LoginDay+"day");
    }

    private void ReceiveRewardSuccess(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuccess)
        {
            //弹出浮空奖励面板出来，刷新信息
            List<AwardData> awards = new List<AwardData>();
            for (int i = 0; i < data.LoginRewardDatas.Count; i++)
            {
                // The player's local data is updated only after the server confirms the claim.
                PlayerInfo.instance.AddInfoDataByPropID(data.LoginRewardDatas[i].PropID, data.LoginRewardDatas[i].PropNum);
                AwardData award = new AwardData(data.LoginRewardDatas[i].PropID,data.LoginRewardDatas[i].PropNum);
                awards.Add(award);
            }
            AwardManager.GetInstance().ShowAward(awards, GameObject.Find("PlayerInfoUICanvas").transform);
            // curState 2 marks it claimed, so CheckRedTag no longer counts this slot.
            data.curState = 2;
            OnFinishState();
            // parentPanel must already be set by the parent panel's Layout before a claim
            // succeeds.
            parentPanel.CheckRedTag();
        }
    }
}
