/*
 * Drives a shake-the-tree draw. The player shakes for free while free turns remain; after that,
 * each turn costs ShakeTreeNeedDimond while exchange turns remain. StartSweepStake chooses the
 * path, and ShakeByPhp asks the server for the draw. On success the matching handler updates the
 * counters in PlayerInfo, redraws the buttons and the remaining-turn digits, and plays the shake
 * animation. When that animation completes, CompleteCallBack returns the tree to its idle loop
 * and, if a reward came back, opens the reward popup with the drawn multiple and amount.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using WelroTro.Data;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityShakeTreeSmallPanel : MonoBehaviour {
    public Image bg;
    //数字
    public Image numberimage;
    //第二数字
    public Image numberimage2;
    //免费次数
    public Text FreeNumText;
    //冷却时间
    public GameObject ColdDownTime;
    //冷却时间描述
    public Text FreeDescribeText;
    //免费摇
    public Button Freebtn;
    //兑换摇
    public Button Changebtn;
    //摇完的变灰色状态
    public Button DisEnablebtn;
    //需要钻石1
    public Text NeedDimandNumber1;
    //需要钻石2
    public Text NeedDimandNumber2;

    public ActivityShakeTreeData data;

    public SkeletonAnimation skeleanimationTree;

    public SkeletonAnimation skeleanimationEffect;

    public GameObject rewardPrefab;

    public GameObject explainPrefab;

    UIGridPanel gridPanel;

    /// <summary>
    /// Set by Init from the data's prefab file name and released in OnDestroy.
    /// </summary>
    private string bundleName;

    /// <summary>
    /// multiple and rewardNum hold the values from the latest successful draw and are passed to the
    /// popup's InitData.
    /// </summary>
    int multiple;

    int rewardNum;

    /// <summary>
    /// Filled by ShakeByPhpCallBack and emptied after the popup starts, so a non-empty list marks a
    /// reward still to be shown.
    /// </summary>
    List<AwardData> awardList=new List<AwardData>();

    void Awake()
    {
    }

    void OnDestroy() {
        AssetResources.instance.RemoveUseAsseteName(bundleName);
        AssetResources.instance.RemoveUseAsseteName("activity/ShakeRewardPrefabs");
    }

    /// <summary>
    /// Must run before any shake. It sets bundleName and draws the buttons, digits and idle
    /// animation from the current counters.
    /// </summary>
    public void Init(ActivityShakeTreeData data) {
        this.data = data;
        bundleName = "activity/" + data.Activity_PrefabFilaName;
        ButtonUpdate();
        numberimagescale();
        AnimNormal();
    }

    //奖励
    public void state()
    {
        ShowShakeReward();
    }

    public void ShowShakeReward()
    {
        NetLoading.GetInstance().ShowLoading();
       
        StartCoroutine(LoadShakeRewardAndShow());
    }

    IEnumerator LoadShakeRewardAndShow()
    {
        // Registers and loads the popup bundle, polling each frame until the load is done.
        AssetResources.instance.AddAssetName("activity/ShakeRewardPrefabs");
        AssetResources.instance.LoadAssetBundleByName("activity/ShakeRewardPrefabs");

        while (AssetResources.instance.IsRequestDone("activity/ShakeRewardPrefabs") == false)
        {
            yield return null;
        }
        GameObject shakeRewardPrefab = (GameObject)AssetResources.instance.GetContentsByMainAssete<UnityEngine.Object>("activity/ShakeRewardPrefabs", string.Empty);
        GameObject rewardPopup = Instantiate(shakeRewardPrefab) as GameObject;
        // Assigning transform.parent keeps the world position, so the local position and scale are
        // set afterwards.
        rewardPopup.gameObject.transform.parent = GameObject.Find("3DScene/CanvasChoose").transform;
        rewardPopup.transform.localPosition = new Vector3(0, -93, 0);
        rewardPopup.transform.localScale = new Vector3(1, 1, 1);
        rewardPopup.GetComponent<ShakeReward>().InitData(multiple, rewardNum);
        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// Sets the looping idle animations. Unsubscribing here makes CompleteCallBack run once per
    /// shake; it is harmless when no handler is attached, as on the first call from Init.
    /// </summary>
    private void AnimNormal()
    {
        skeleanimationEffect.loop = true;
        skeleanimationTree.loop = true;
        skeleanimationEffect.AnimationName = "shu_stop_add";
        skeleanimationTree.AnimationName = "shu_stop";

        skeleanimationTree.state.Complete -= CompleteCallBack;
    }

    /// <summary>
    /// Plays the click animations once and subscribes CompleteCallBack, so the idle state and the
    /// reward follow when the tree's track finishes.
    /// </summary>
    private void AnimShake()
    {
        skeleanimationEffect.loop = false;
        skeleanimationTree.loop = false;
        skeleanimationEffect.AnimationName = "shu_Click_add";
        skeleanimationTree.AnimationName = "shu_Click";

        skeleanimationTree.state.Complete += CompleteCallBack;
    }

    public void CompleteCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        AnimNormal();
        // awardList holds the gold of the draw just made (ShakeByPhpCallBack).
        if (awardList.Count > 0)
        {
            ShowShakeReward();
            awardList.Clear();
        }
    }

    public void ShakeTreeCallBack()
    {
        StartSweepStake();
    }

    /// <summary>
    /// Runs only after a successful draw. The free counter drops before the redraw so that
    /// ButtonUpdate sees the new count. For example, 1/3 becomes 0, and the panel falls back to the
    /// exchange or grey button.
    /// </summary>
    public void ShakeTreeSuccessByFree(bool isSuccess)
    {
        PlayerInfo.instance.playerData.ShakeTreeFreeNumber--;
        NetLoading.GetInstance().EndLoading();
        ButtonUpdate();
        numberimagescale();
        AnimShake();
    }

    /// <summary>
    /// The exchange counter drops only when it is above zero, but ShakeTreeNeedDimond is subtracted
    /// from prop 12 in every case.
    /// </summary>
    public void ShakeTreeSuccessByExchange(bool isSuccess)
    {
        if (PlayerInfo.instance.playerData.ShakeTreeNumber == 0)
        {

        }
        else
        {
            PlayerInfo.instance.playerData.ShakeTreeNumber--;
        }
        PlayerInfo.instance.AddInfoDataByPropID(12, -PlayerInfo.instance.playerData.ShakeTreeNeedDimond);
        NetLoading.GetInstance().EndLoading();
        ButtonUpdate();
        numberimagescale();
        AnimShake();
    }

    public void StartSweepStake()
    {
        // The checks run in order. Free turns come first and need no diamonds. A diamond shortfall
        // then stops the draw before the exchange count is checked. Only after that is an exchange
        // turn used; otherwise a prompt says none are left.
        if (PlayerInfo.instance.playerData.ShakeTreeFreeNumber > 0)
        {
            ShakeByPhp(ShakeTreeSuccessByFree);
            NetLoading.GetInstance().ShowLoading();
        }
        else if (PlayerInfo.instance.playerData.playerDiamonds < PlayerInfo.instance.playerData.ShakeTreeNeedDimond)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足请及时充值","PlayerInfoUICanvas");
        }
        else if (PlayerInfo.instance.playerData.ShakeTreeNumber > 0)
        {
            ShakeByPhp(ShakeTreeSuccessByExchange);
            NetLoading.GetInstance().ShowLoading();
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("本日兑换次数已用光", "PlayerInfoUICanvas");
        }
    }

    /// <summary>
    /// Posts playerID to the draw endpoint. ShakeByPhpCallBack parses the reply.
    /// </summary>
    public void ShakeByPhp(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommandByPhp httpCommandByPhp = new HttpCommandByPhp();
        httpCommandByPhp.HttpCommandByPHP(ShakeByPhpCallBack, gameEventCallBack, "PlayerLuckDrawAction/luckDraw/", httpFormData);
    }

    public void ShakeByPhpCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData root = JsonMapper.ToObject(result);
            int status = (int)root["status"];
            if (status == 1)
            {
                JsonData data = root["data"];

                // A status-1 reply with a null data object still counts as success. The handler
                // runs and the counters drop, but awardList stays empty, so no popup follows.
                if (data != null)
                {
                    // An empty data object returns early and skips gameEventCallBack, so the
                    // counters stay as they were.
                    if (data.Count == 0)
                    {
                        NetLoading.GetInstance().EndLoading();
                        return;
                    }
                    multiple = (int)data["multiple"];
                    rewardNum = (int)data["reward"];
                    // The reward is added to prop 11 at once and queued for the popup that follows
                    // the shake animation.
                    awardList.Add(new AwardData(11, rewardNum));
                    PlayerInfo.instance.AddInfoDataByPropID(11, rewardNum);
                }
            }
            else
            {
                // On status other than 1 the server's message is shown and no turn is counted.
                string message = (string)root["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        // Both success handlers end the loading indicator themselves, so it is ended here only on
        // the failure path.
        if (gameEventCallBack != null && isSuccess)
        {
            gameEventCallBack(isSuccess);
        }
        else
        {
            NetLoading.GetInstance().EndLoading();
        }
    }

    #region UI
    //更换钻石数量需求
    public void numberimagescale()
    {
        // Shows ShakeTreeNumber as digit sprites. For example, 15 loads sprites 1 and 5 at x 89
        // and 126; 20 moves the second digit to x 130; 7 loads a single sprite at x 108 and hides
        // the second image.
        int number = PlayerInfo.instance.playerData.ShakeTreeNumber;
        if (number > 9)
        {
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number / 10);
            numberimage.SetNativeSize();
            numberimage2.gameObject.SetActive(true);
            numberimage2.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number % 10);
            numberimage2.SetNativeSize();
            if (number % 10 == 0)
            {
                numberimage.transform.localPosition = new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(130, 8, 0);
            }
            else
            {
                numberimage.transform.localPosition = new Vector3(89, 8, 0);
                numberimage2.transform.localPosition = new Vector3(126, 8, 0);
            }
        }
        else
        {
            numberimage.sprite = Resources.Load<Sprite>("Texture/Sweepstake/Catsmall/" + number);
            numberimage.transform.localPosition = new Vector3(108, 8, 0);
            numberimage2.gameObject.SetActive(false);
            numberimage.SetNativeSize();
        }
    }

    private void ButtonUpdate()
    {
        // Both cost labels show ShakeTreeNeedDimond, and the cooldown object is always hidden.
        // Exactly one of the three buttons is then shown: the free button, the exchange button or
        // the grey button.
        NeedDimandNumber1.text = PlayerInfo.instance.playerData.ShakeTreeNeedDimond.ToString();
        NeedDimandNumber2.text = PlayerInfo.instance.playerData.ShakeTreeNeedDimond.ToString();
        ColdDownTime.gameObject.SetActive(false);
        if (PlayerInfo.instance.playerData.ShakeTreeFreeNumber > 0)
        {
            FreeDescribeText.gameObject.SetActive(false);
            ButtonFree();
            FreeNumText.transform.parent.gameObject.SetActive(true);
            // Shows remaining free turns over the maximum, such as 2/3.
            FreeNumText.text = PlayerInfo.instance.playerData.ShakeTreeFreeNumber + "/" + PlayerInfo.instance.playerData.ShakeTreeFreeNumberMax;
        }
        else
        {
            FreeDescribeText.gameObject.SetActive(true);
            // With no free turns left, the exchange button appears while exchange turns remain;
            // otherwise the grey button appears.
            if (PlayerInfo.instance.playerData.ShakeTreeNumber > 0)
            {
                ButtonChange();
            }
            else
            {
                ButtonGray();
            }
        }
    }
    #endregion
    #region Button
    private void ButtonFree()
    {
        Freebtn.gameObject.SetActive(true);
        Changebtn.gameObject.SetActive(false);
        DisEnablebtn.gameObject.SetActive(false);
    }

    private void ButtonChange()
    {
        Freebtn.gameObject.SetActive(false);
        Changebtn.gameObject.SetActive(true);
        DisEnablebtn.gameObject.SetActive(false);
    }

    private void ButtonGray()
    {
        Freebtn.gameObject.SetActive(false);
        Changebtn.gameObject.SetActive(false);
        DisEnablebtn.gameObject.SetActive(true);
    }
    #endregion
}
