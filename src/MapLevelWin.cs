/*
 * Drives the screen shown after a level is won. On Start it reads the battle's rewards and score
 * from BattleLogic, records the result locally, and starts a player sync whose callback decides
 * whether a friend ranking is fetched. A star sequence (CheckStarLevel, StartShowLevelStar,
 * StartLevelStarReward) launches flying reward icons, and each icon's landing callback raises a
 * target count. The last landing sends the level-over data to the server. Update waits for both
 * the star sequence and the sync before unlocking the buttons. Share panels use two steps: a
 * getLevelShareReward query fills the panel, and after a successful share an addLevelShareReward
 * claim credits the gold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.HttpCommand.Data;
using LitJson;

/// <summary>
/// 通关成功界面
/// </summary>
public class MapLevelWin : MonoBehaviour
{
    public GameObject EnergyBoard;
    public Transform bgTrans;       //背景的根目录
    public Text levelName;          //关卡名字
    public Transform rewardFlyTrans;        //飞行奖励的预设
    /// <summary>
    /// Set only by PetThrowKey, and only on the path where the key bonus applies. ReloadKeyNumber
    /// reads it when that key flight lands, so it stays null on every path that skips the key
    /// flight.
    /// </summary>
    private BattlePetData battlePetData;
    public Text Fenshutext_text;    // 得分字眼
    public Text maohao_text;        // 冒号
    /// <summary>
    /// Starts at 500, but every getLevelShareReward query callback overwrites it with the propNum
    /// the server returns.
    /// </summary>
    [HideInInspector]
    public int shareGoldNum = 500;        //通关后分享得到的金币头部

    //关卡数据
    public BattleLogic battleLogic;
    //分享的预设体
    public WinoneFirst FirstPass;
    //显示的预设体
    public displayPass displayer;
    //超越好友预设
    public WinoneFirst BestPass;
    /// <summary>
    /// Set by displayervoid to the displayPass component of the panel instance it creates.
    /// </summary>
    [HideInInspector]
    public displayPass displayPass1;
    //日本
    public WinoneFirst JapanPass;
    //泰国
    public WinoneFirst TaiguoPass;
    //招牌UI界面
    public GameObject caidan;
    //招牌button
    public Button caidanbutton;
    //招牌优惠券UI
    public GameObject caidanUI;
    //招牌的东西
    [HideInInspector]
    public GameObject computing1;
    //招牌的脚本
    [HideInInspector]
    public computing computing2;

    /// <summary>
    /// Replaced in Start by the "UI" child of the battle-over container, so any value assigned in
    /// the inspector is overwritten.
    /// </summary>
    public Transform uiTrans;
    /// <summary>
    /// Together with iconnumber, shows the show-off reward prop icon and its "+count" when
    /// GetShareMessageRewardPHPCallBack0 receives status "2".
    /// </summary>
    public Image showPropicon;
    public Text iconnumber;
    private LevelData levelData;
    private LevelManagerData lmData;
    /// <summary>
    /// 粒子闪光
    /// </summary>
    public GameObject lighttop;

    /// <summary>
    /// Found among this object's children in Awake. InitReward hands it the level id, the chosen
    /// reward type and the BattleLogic.
    /// </summary>
    RewardItemMgr rewardItemMgr;       //本关卡的奖励管理类

    /// <summary>
    /// Filled from the current level data by ChangeLabels during Start. GetRankData later sends it
    /// as the rank group, and displayervoid passes it to the display panel.
    /// </summary>
    public int levelID;             //关卡Id，用于表示进度

    public Text keyText;                  //key图片上得到的道具数量
    public Text virusText;                //病毒图片上得到的道具数量
    public Text gremsText;                //细菌图片上得到的数量
    public Text diamondText;              //钻石图片上得到的数量

    /// <summary>
    /// The four plain count fields hold the raw battle rewards copied in Start. They never change
    /// afterwards and serve as the base for each flyer's bonus.
    /// </summary>
    private int keyNum;              //key得到的数量
    private int gremsNum;            //细菌得到的数量
    private int virusNum;            //病毒得到的数量
    private int diamondNum;          //钻石得到的数量
    /// <summary>
    /// The target fields start equal to the raw counts. They grow as virus and germ flyers land and
    /// when the pet key lands, and sendMessage reports these values rather than the raw counts.
    /// </summary>
    private int keyTargetNum;                  //key图片上得到的道具数量
    private int gremsTargetNum;                //细菌图片上得到的数量
    private int virusTargetNum;                //病毒图片上得到的道具数量
    private int diamondTargetNum;              //钻石图片上得到的数量

    /// <summary>
    /// Filled in InitReward. The key total includes the pet key bonus from GetKeyRewardNum, and the
    /// other three copy the battle rewards.
    /// </summary>
    private int addKeysNum;          //加key的数量
    private int addGremsNum;           //加细菌金币的数量
    private int addVirusNum;         //加病毒金币的数量
    private int addDiamondNum;        //加钻石的数量

    public Image keyImage;
    public Image virusImage;
    public Image germsImage;

    public Text scoretext;           //分数显示的文字
    public GameObject petSkillHP;     //宠物收UI
    public Transform star;          //星星底板

    /// <summary>
    /// Copied from BattleLogic in Awake. CheckStarLevel stops stepping once starNum passes it, and
    /// StartLevelStarReward launches flyers from that many star slots.
    /// </summary>
    int levelStar;          //关卡的星星数量

    /// <summary>
    /// Public flag. Update acts on it only while it is true, and clears it together with
    /// isSysFinish once the sync result has been handled.
    /// </summary>
    public bool isStarFinish;       //判断星星动画是否播放完毕
    /// <summary>
    /// Set only by SynchronousFinish, and reset by Update in the same step that clears
    /// isStarFinish.
    /// </summary>
    bool isSysFinish;       //数据同步是否完成
    public List<JSONObject> _beforeRankList2;       //上一次超越的人数
    [HideInInspector]
    public WinoneFirst winonefirstVoid;
    /// <summary>
    /// Gates OnClickClose and RestartGame. GetNetData clears it while the sync runs. It is set
    /// again by SynchronousFinishNull, by Update once the sync result is handled, or by Update on
    /// every frame while offline.
    /// </summary>
    bool isBtnCanClick;      //按钮是否能够点击
    /// <summary>
    /// Holds the result of the new-function guide check in Start. While it is true, the five-star
    /// check is skipped and FirstStart and BestStart show nothing.
    /// </summary>
    private bool isInGuilding = false;          //是否是在新手引导中
    /// <summary>
    /// Evaluated only when no guide panel is showing. A true value also suppresses the first-place
    /// and overtake panels.
    /// </summary>
    private bool isShowFiveStar = false;        //是否显示五星评论
    /// <summary>
    /// Static, so one switch is shared by every instance and outlives this screen. When it is
    /// false, the signboard, the rank and region panels and the show-off reward claim are all
    /// skipped.
    /// </summary>
    public static bool isShowShareReward = true;//是否显示分享的奖励界面
    public static bool isShowEggBoard = true;//是否显示彩蛋界面
    /// <summary>
    /// Holds the share type of the most recent query or claim, from 4 to 9.
    /// GetShareMessageSuccessCallBack picks the cached reward data by checking whether it equals 0.
    /// </summary>
    int rewardType;                     //增加宠物技能的类型
    /// <summary>
    /// Defaults to true, so Update takes the success branch unless SynchronousFinish reports a
    /// failed sync.
    /// </summary>
    bool isSysSuc = true;           //连线是否成功
    /// <summary>
    /// Both strings come from the level's score-and-drops data in GetNetData. They feed the
    /// signboard share text, the share image and the coupon panel.
    /// </summary>
    public string caidanhua;       //招牌优惠券
    public string Imageurl;         //招牌UI的背景

    /// <summary>
    /// Panel created by generatePass for the first-place, overtake and region shares. Claim
    /// handlers 1, 2, 4 and 5 anchor their award popup on it, and DestoryFenxiang destroys it.
    /// </summary>
    [HideInInspector]
    public WinoneFirst CommonPass1;
    /// <summary>
    /// Panel created by displayervoid. The show-off query and claim handlers use it, and
    /// DestoryFenxiang destroys it and hides UIimage along with it.
    /// </summary>
    [HideInInspector]
    public GameObject CommonPass2;
    /// <summary>
    /// Show-off reward badge. GetShareMessageReward0 shows it only when connected; it is hidden
    /// when the query finds no pending reward, and again after the reward is claimed.
    /// </summary>
    public GameObject UIimage;


    #region 控制星星动画播放部分

    /// <summary>
    /// Counts CheckStarLevel calls. It starts at 0, so the first call handles star 1.
    /// </summary>
    private int starNum = 0;
    /// <summary>
    /// Number of star reward flyers still in the air. sendMessage runs when this returns to zero,
    /// or at once if no flyer was launched.
    /// </summary>
    private int rewardFlyNum = 0;   //飞行中的星星奖励数量


    /// <summary>
    /// 加载背景回调
    /// </summary>
    public LoadBigmapOverCallBack loadBigmapOverCallBack;
    /// <summary>
    /// 选择宠物回调
    /// </summary>
    public LoadPetIconOverCallBack loadPetIconOverCallBack;
    /// <summary>
    /// 奖励出现动画后宠物播放回调
    /// </summary>
    public LoadPetPrefabOverCallBack loadPetPrefabOverCallBack;

    #endregion

    /// <summary>
    /// Pushes OnClickClose as the escape-key handler; OnDestroy pops it again. Also pulls the
    /// shared BattleLogic, the background root and the star count that Start relies on.
    /// </summary>
    void Awake()
    {
        KeyManager.GetInstance().PushEscapeDelegate(OnClickClose);
        // Start, InitReward, fenshuweizhi and the star sequence all read this reference, so it
        // must be set here before Start runs.
        battleLogic = BlockManager.GetBlockManager().battleLogic;
        bgTrans = battleLogic.mapLevelWinTransform;
        levelStar = battleLogic.levelStar;
        // Must succeed before InitReward runs, because InitReward calls InitRewards on this
        // component without a null check.
        rewardItemMgr = GetComponentInChildren<RewardItemMgr>();    //获取奖励道具管理
        WelrotroAudioSource.GetInstance().StopMusic();    //进入关卡选择背景更换
        LinesDefine.GameState = 0;// 游戏状态设置为空
        UIMove uiMove = GetComponent<UIMove>();
        // Needs children named TopLimit and BottomLimit under the battle-over container. FindChild
        // returns null for a missing name, and reading .transform on that null throws.
        uiMove.TopMoveLimit = battleLogic.battleOverTransformContainer.FindChild("TopLimit").transform;
        uiMove.BottomMoveLimit = battleLogic.battleOverTransformContainer.FindChild("BottomLimit").transform;
    }

    #region 引导方法
    /// <summary>
    /// 显示的方式
    /// </summary>
    /// <param name="i"></param>
    public void Tips(int i)
    {
        // Type 4, the show-off share, goes out even when isShowShareReward is false; its success
        // callback then skips the reward claim. Types 5 to 9 are ignored while share rewards are
        // off, and any other value does nothing.
        if (i == 4)
        {
            NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, string.Empty, ShareWeiBoMessageSuccess, false);
        }
        else
        {
            if (MapLevelWin.isShowShareReward)
            {
                // Each type's success callback claims the matching reward. Type 5 goes through
                // BestStartWEIBO to ShareWeiBoMessageSuccess1, and types 6, 7, 8 and 9 use
                // Success2, 3, 4 and 5 respectively.
                if (i == 5)
                {
                    //超越好友超越上
                    BestStartWEIBO();
                }
                else if (i == 6)
                {
                    //第一名
                    NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, "http://share.example/unity/image/weibo2.jpg", ShareWeiBoMessageSuccess2, true);
                }
                else if (i == 7)
                {
                    //招牌优惠券
                    NativeManager.Instance.SendWeiBoMessage(caidanhua + AssetResources.instance.weChatShareMessage, Imageurl, ShareWeiBoMessageSuccess3, true);
                }
                else if (i == 8)
                {
                    //日本挂架
                    NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, string.Empty, ShareWeiBoMessageSuccess4, false);
                }
                else if (i == 9)
                {
                    //泰国分享
                    NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, string.Empty, ShareWeiBoMessageSuccess5, false);
                }
            }

        }
    }



    /// <summary>
    /// 微信分享的方法
    /// </summary>
    public void WeixinTips(int i)
    {
        // Mirrors Tips using the WeChat share call, with the same success callback for each type.
        // Type 4 attaches no image and is not gated by isShowShareReward.
        if (i == 4)
        {
            NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", string.Empty, 1, 1, true);
        }
        else
        {
            if (MapLevelWin.isShowShareReward)
            {
                // Types 8 and 9 below issue the same SendWeiBoMessage calls as Tips rather than
                // WeixinShare.
                if (i == 5)
                {
                    //超越好友超越上
                    NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess1, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", "http://share.example/unity/image/weibo1.jpg", 1, 1, false);
                }
                else if (i == 6)
                {
                    //第一名
                    NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess2, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", "http://share.example/unity/image/weibo2.jpg", 1, 1, false);
                }
                else if (i == 7)
                {
                    //招牌优惠券
                    NativeManager.Instance.WeixinShare(ShareWeiBoMessageSuccess3, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", Imageurl, 1, 1, false);
                }
                else if (i == 8)
                {
                    //日本挂架
                    NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, string.Empty, ShareWeiBoMessageSuccess4, false);
                }
                else if (i == 9)
                {
                    //泰国分享
                    NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1, string.Empty, ShareWeiBoMessageSuccess5, false);
                }
            }

        }
    }
    /// <summary>
    /// Hides the loading overlay after a 0.05 s delay, using the screenshot coroutine.
    /// </summary>
    public void StartCoroutine1()
    {
        StartCoroutine(screenshot(0.05f));
    }
    IEnumerator screenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// 开始微博分享的回调 
    /// </summary>
    void ShareWeiBoMessageSuccess()
    {
        // Counts the share toward the Type21 level task and pushes player data with no callback,
        // before deciding on the reward.
        LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type21);
        PlayerInfo.instance.Synchronous(null, false);
        NetLoading.GetInstance().EndLoading();
        // With share rewards on, claims the show-off reward (type 4) through ShowAddGold.
        // Otherwise the display panel is destroyed, which needs CommonPass2 to exist, that is,
        // displayervoid must have run first.
        if (MapLevelWin.isShowShareReward)
        {
            ShowAddGold();
        }
        else
        {
            Destroy(CommonPass2.gameObject);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功!", "PlayerInfoUICanvas");
        }
    }
    // 超越好友超越
    void ShareWeiBoMessageSuccess1()
    {
        // Each of these callbacks ends the loading overlay and claims one type: Success1 claims 5
        // via BestAddGold, Success2 claims 6, Success3 claims 7, Success4 claims 8 and Success5
        // claims 9.
        NetLoading.GetInstance().EndLoading();
        BestAddGold();
    }
    // 第一个分享的回调
    void ShareWeiBoMessageSuccess2()
    {
        FirstAddGold();
        NetLoading.GetInstance().EndLoading();
    }
    // 招牌的分享回调
    void ShareWeiBoMessageSuccess3()
    {
        CaiDadAddGold();
        NetLoading.GetInstance().EndLoading();
    }
    // 日本挂架回调
    void ShareWeiBoMessageSuccess4()
    {
        JapanAddGold();
        NetLoading.GetInstance().EndLoading();
    }
    // 泰国挂架回调
    void ShareWeiBoMessageSuccess5()
    {
        TaiguoAddGold();
        NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// 隐藏分享
    /// </summary>
    public void DestoryFenxiang()
    {
        // Each panel is destroyed only when present, so this can be called whatever subset of
        // share panels is open. UIimage is hidden only along with the display panel.
        if (CommonPass2 != null)
        {
            Destroy(CommonPass2.gameObject);
            UIimage.gameObject.SetActive(false);
        }

        if (CommonPass1 != null)
        {
            Destroy(CommonPass1.gameObject);
        }
        if (computing1 != null)
        {
            Destroy(computing1.gameObject);
        }
    }
    /// <summary>
    /// 超越好友超越分享的奖励
    /// </summary>
    public void LevelTranscend()
    {
        // Stores the type, then queries the overtake reward. GetShareMessageRewardPHPCallBack1
        // writes the result into winonefirstVoid, so generatePass must have run first.
        rewardType = 5;
        GetShareMessageReward1(GetShareMessageSuccessCallBack, 5);
    }
    /// <summary>
    /// 第一名时候的分享
    /// </summary>
    public void LevelFirst()
    {
        // Queries the first-place reward. The response also goes into winonefirstVoid, through
        // GetShareMessageRewardPHPCallBack2.
        rewardType = 6;
        GetShareMessageReward2(GetShareMessageSuccessCallBack, 6);
    }
    /// <summary>
    /// 招牌优惠券的分享奖励
    /// </summary>
    public void caidanjiangli()
    {
        // Queries the signboard coupon reward. GetShareMessageRewardPHPCallBack3 writes into
        // computing2, so caidan1 must have created the coupon panel first.
        rewardType = 7;
        GetShareMessageReward3(GetShareMessageSuccessCallBack, 7);
    }



    public void GetShareMessageSuccessCallBack(bool b)
    {
        // rewardType 0 reads getShareWeiBoMessageReward0 into a local variable; every other type
        // reads getShareWeiBoMessageReward1.
        JsonData data;
        if (rewardType == 0) //展示按钮的数据
        {
            data = PlayerInfo.instance.playerData.getShareWeiBoMessageReward0;
        }
        else
        {
            data = PlayerInfo.instance.playerData.getShareWeiBoMessageReward1;
        }
    }

    #endregion

    /// <summary>
    /// Requests the share-image bundle, then yields one frame at a time until AssetResources
    /// reports the request done. Start launches it without waiting for it.
    /// </summary>
    IEnumerator LoadSprite()
    {
        AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
        {
            yield return 0;
        }
    }

    /// <summary>
    /// 主方法开始
    /// </summary>
    void Start()
    {
        // The UI root and the pet-skill bar are looked up under the battle-over container each
        // time the screen starts. The background is shown and the UI root hidden, so only the win
        // screen is visible.
        uiTrans = battleLogic.battleOverTransformContainer.FindChild("UI").transform;
        petSkillHP = battleLogic.battleOverTransformContainer.FindChild("BattleUI").FindChild("PetSkill").gameObject;
        StartCoroutine(LoadSprite());
        bgTrans.gameObject.SetActive(true);
        uiTrans.gameObject.SetActive(false);
        fenshuweizhi();
        levelData = CustomsDataList.GetInstance().levelData;
        lmData = levelData.levelManager;
        // Raw and target counts start equal. Only the target counts later receive the star and key
        // bonuses.
        keyNum = battleLogic.battleRewardKeys;
        diamondNum = battleLogic.battleRewardDiamonds;
        virusNum = battleLogic.battleRewardVirus;
        gremsNum = battleLogic.battleRewardGerms;
        keyTargetNum = keyNum;
        gremsTargetNum = gremsNum;
        virusTargetNum = virusNum;
        diamondTargetNum = diamondNum;
        // InitReward must run before AddLevelBestRecordData below. It checks whether the level
        // already had a three-star best, and recording this win first would make a first
        // three-star clear look like a repeat.
        InitReward();
        petSkillHP.SetActive(false);
        WelrotroSNGRequest.OpenInterstitialAd();
        ChangeLabels();
        // Stores this run's score, stars, energy cost, drops and time, then updates the level's
        // best record.
        LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore, battleLogic.levelStar, 1, battleLogic.currentLevelData.levelManager.levelCostEnergy, battleLogic.battleRewardDiamonds, battleLogic.battleRewardGerms, battleLogic.battleRewardVirus, battleLogic.dateTime);
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore, battleLogic.levelStar);
        TDGAMission.OnCompleted(battleLogic.currentLevelData.levelManager.levelID.ToString());
        
        // 新手引导 初始化
        isInGuilding = GuideDataManager.instance.CheckShowNewFunctionPanel(this.transform.parent.parent, OnClickClose, battleLogic.currentLevelData.levelManager.levelID);
        //五星评分显示
        if (!isInGuilding)
        {
            // The five-star rating board is considered only when no guide panel opened, so the two
            // never appear together.
            isShowFiveStar = FiveStarRequestBoard.WillShowFiveStarRewardBoard(battleLogic.currentLevelData.levelManager.levelID);
        }
        // The signboard and its button need a connection. The show-off reward query (type 4) runs
        // whenever share rewards are on, and GetShareMessageReward0 itself hides the badge when
        // offline.
        if (isShowShareReward)
        {
            if (LinesDefine.IsConnnet)
            {
                caidan.gameObject.SetActive(true);
                caidanbutton.gameObject.SetActive(true);
            }
            else
            {
                caidan.gameObject.SetActive(false);
                caidanbutton.gameObject.SetActive(false);
            }
            GetShareMessageReward0(ShowOffButtonData, 4);
        }
        else
        {
            caidan.SetActive(false);
            caidanbutton.gameObject.SetActive(false);
        }
        // GetNetData starts the player sync. Its callback chooses between the ranking fetch and
        // the character handling, and the buttons stay locked until that finishes.
        GetNetData();
    }

    /// <summary>
    /// Passed as the event callback of the show-off query. The query handler invokes it only when
    /// the request itself fails, and it reads the cached type-0 reward into a local variable.
    /// </summary>
    void ShowOffButtonData(bool b)
    {
        JsonData data = PlayerInfo.instance.playerData.getShareWeiBoMessageReward0;
    }
    /// <summary>
    /// 分数展示的位置
    /// </summary>
    public void fenshuweizhi()
    {
        //相加得到一个变化的值 为了统一做的
        string scoreString = battleLogic.totalScore.ToString();
        // Estimates the row width from the two label rects plus 35.25 units per score digit, then
        // lays the three labels out left to right centred on x = 0. Example: label 100, colon 20
        // and score 1234 give 100 + 20 + 4 × 35.25 = 261.
        float totalWidth = Fenshutext_text.rectTransform.rect.size.x + maohao_text.rectTransform.rect.size.x + scoreString.Length * 35.25f;//11.75*3
        // The label's left edge sits at -totalWidth / 2. In the example its centre is -130.5 + 50
        // = -80.5.
        Fenshutext_text.transform.localPosition = new Vector3(-totalWidth * 0.5f + Fenshutext_text.rectTransform.rect.size.x * 0.5f, Fenshutext_text.transform.localPosition.y, Fenshutext_text.transform.localPosition.z);
        // The colon is placed so its left edge meets the label's right edge. In the example that
        // is -80.5 + (100 + 20) / 2 = -20.5.
        maohao_text.transform.localPosition = new Vector3(Fenshutext_text.transform.localPosition.x + (Fenshutext_text.rectTransform.rect.size.x + maohao_text.rectTransform.rect.size.x) * 0.5f, maohao_text.transform.localPosition.y, maohao_text.transform.localPosition.z);
        // The score text follows the colon in the same way but uses its own rect width. The row is
        // exactly centred only when that width matches the per-digit estimate.
        scoretext.transform.localPosition = new Vector3(maohao_text.transform.localPosition.x + (maohao_text.rectTransform.rect.size.x + scoretext.rectTransform.rect.size.x) * 0.5f, scoretext.transform.localPosition.y, scoretext.transform.localPosition.z);
    }
    void ChangeLabels()
    {
        // Copied from the current level data. GetRankData and displayervoid read this field
        // afterwards.
        levelID = CustomsDataList.GetInstance().levelData.levelManager.levelID;

        levelName.text = "第" + levelID + "关";
    }

    /// <summary>
    /// 初始化奖励道具的显示
    /// </summary>
    void InitReward()
    {
        LevelScoreAndDropsData.RewardType showRewardType;

        //只有获得了3星奖励，且之前没有获得过3星奖励时，显示三星奖励
        LevelRecordData bestLevelData = LevelRecordDataList.GetInstance().GetBestRecordDataByLevelID(levelData.levelManager.levelID);
        // The first-three-star reward is shown only when this run earned three stars and there is
        // either no earlier record or an earlier best below three. Every other case, including a
        // repeat three-star clear, shows the normal win reward.
        if (bestLevelData == null || bestLevelData.LevelStar != 3)
        {
            if (battleLogic.levelStar == 3)
            {
                showRewardType = LevelScoreAndDropsData.RewardType.Type_FristThreeStar;
            }
            else
            {
                showRewardType = LevelScoreAndDropsData.RewardType.Type_NormalWin;
            }
        }
        else
        {
            showRewardType = LevelScoreAndDropsData.RewardType.Type_NormalWin;
        }



        rewardItemMgr.InitRewards(CustomsDataList.GetInstance().levelData.levelManager.levelID, showRewardType, battleLogic);
        // The key total adds the pet bonus from GetKeyRewardNum, which is 0 outside the special
        // level tiers.
        addKeysNum = battleLogic.battleRewardKeys + GetKeyRewardNum();
        addGremsNum = battleLogic.battleRewardGerms;
        addVirusNum = battleLogic.battleRewardVirus;
        addDiamondNum = battleLogic.battleRewardDiamonds;
    }

    //粒子闪光
    public void StartPetThrowKey()
    {
        // Only turns on the sparkle object. PetThrowKey starts the key flight itself.
        lighttop.SetActive(true);
    }

    /// <summary>
    /// Waits the given number of seconds and then ends, with no further action.
    /// </summary>
    IEnumerator ParticleOver(float time)
    {
        yield return new WaitForSeconds(time);
    }
    //播放宠物扔钥匙
    void PetThrowKey()
    {
        // Uses the same gate as GetKeyRewardNum. If this level is not the player's current max
        // level, or lies at or below the first tier limit, no key flies and the star sequence
        // starts at once.
        int max = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_1LevelMax"));
        if (PlayerInfo.instance.playerData.maxLevel != CustomsDataList.GetInstance().levelData.levelManager.levelID || CustomsDataList.GetInstance().levelData.levelManager.levelID <= max)
        {
            CheckStarLevel();
            return;
        }
        // The key flies from the green battle pet's skill transform to the key icon with speed
        // 0.25. ReloadKeyNumber is handed over as the landing callback.
        battlePetData = PetSkill.GetInstance().GetBattlePetForColor(new BlockColorType(BlockColorType.BLOCK_COLOR.GREEN));
        Vector3 startVec3 = new Vector3(battlePetData.skillTrans.position.x, battlePetData.skillTrans.position.y, battlePetData.skillTrans.position.z);
        Sprite showSpr = WelrotroSprite.LoadSprite("26", "Blocks");
        Vector3 targetVec3 = keyImage.transform.position;
        CreateLevelFlyReward(startVec3, showSpr, targetVec3, 0.25f, ReloadKeyNumber);
    }

    /// <summary>
    /// Plays the pet's win animation, adds the tier key reward to keyTargetNum, then starts the
    /// star sequence. The key total is therefore raised before any star flyer launches.
    /// </summary>
    public void ReloadKeyNumber()
    {
        battlePetData.GetPetAnmitionr().PlayWinAnimation();
        int reward = GetKeyRewardNum();
        keyTargetNum += reward;
        CheckStarLevel();
    }

    /// <summary>
    /// 获得特殊宠物技能给予的钥匙数量
    /// </summary>
    /// <returns></returns>
    private int GetKeyRewardNum()
    {

        //数量
        int reward = 0;
        //关卡等级
        int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        //第一段关卡数
        int special1LevelMax = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_1LevelMax"));
        //第二段关卡数
        int special2LevelMax = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_2LevelMax"));
        //第三段关卡数
        int special3LevelMax = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_3LevelMax"));
        //最大等级和关卡id不同或没有达到特殊关卡开始效果的关卡数都为0
        if (PlayerInfo.instance.playerData.maxLevel != CustomsDataList.GetInstance().levelData.levelManager.levelID || CustomsDataList.GetInstance().levelData.levelManager.levelID <= special1LevelMax)
        {
            // No bonus unless this level is the player's current max level and lies above the
            // first tier limit.
            return 0;
        }
        //第二次
        if (levelId <= special2LevelMax && levelId > special1LevelMax)
        {
            //第二段奖励量
            reward = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_2"));
        }
        //第三次
        if (levelId <= special3LevelMax && levelId > special2LevelMax)
        {
            //第三段奖励量
            reward = int.Parse(WelrotroConfig.instance().getConfigValue("MissionKeyRewardSpecial_3"));
        }
        // Tiers are the half-open ranges (s1, s2] and (s2, s3], and above s3 the result stays 0.
        // With limits 10, 20 and 30, level 15 gets MissionKeyRewardSpecial_2, level 25 gets _3,
        // and level 35 gets 0. Every config value goes through int.Parse, which throws
        // FormatException on non-numeric text.
        return reward;
    }

    /// <summary>
    /// Advances the star sequence by one step per call. Each call up to levelStar schedules the
    /// next call 0.15 s later through StartShowLevelStar, and the call that passes levelStar
    /// launches the flyers. Example: with levelStar 2, calls 1 and 2 wait, and call 3 triggers
    /// StartLevelStarReward.
    /// </summary>
    public void CheckStarLevel()
    {
        starNum++;
        if (starNum > levelStar)
        {
            StartLevelStarReward();
            // If no flyer was launched (no virus and no germs), the data is sent right away,
            // because RewardFlyOver will never run.
            if (rewardFlyNum == 0)
            {
                sendMessage();
            }
            
            return;
        }
        StartCoroutine(StartShowLevelStar(0.15f, star.FindChild("Star" + starNum)));
    }
    /// <summary>
    /// Reads the signboard text and image for this level, locks the buttons and starts a player
    /// sync. If the level's role is not yet in the character list, SynchronousFinish takes the
    /// result and Update unlocks later. Otherwise SynchronousFinishNull fetches the ranking and
    /// unlocks at once.
    /// </summary>
    public void GetNetData()
    {
        LevelScoreAndDropsData mydata = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(CustomsDataList.GetInstance().levelData.levelManager.levelID);
        caidanhua = mydata.caidanhua;
        Imageurl = mydata.caidanImage;
        PlayerCharacterData uplockedCharacter = PlayerInfo.instance.characterList.getOneByID(mydata.roleId);
        if (uplockedCharacter == null)
        {
            isBtnCanClick = false;
            PlayerInfo.instance.Synchronous(SynchronousFinish, false);
        }
        else
        {
            isBtnCanClick = false;
            PlayerInfo.instance.Synchronous(SynchronousFinishNull, false);
        }
    }

    /// <summary>
    /// Ignores isSuc. Levels 60 and 120 skip the ranking fetch and every other level starts
    /// GetRankData. The buttons unlock immediately without waiting for the fetch.
    /// </summary>
    void SynchronousFinishNull(bool isSuc)
    {
        int levelId = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        if (levelId == 60)
        {
        }
        else if (levelId == 120)
        {
        }
        else
            StartCoroutine(GetRankData());
        isBtnCanClick = true;
    }

    /// <summary>
    /// Records completion and outcome for Update. Update unlocks the buttons and handles any new
    /// character once the star animation has also finished.
    /// </summary>
    void SynchronousFinish(bool isSuc)
    {
        isSysFinish = true;
        isSysSuc = isSuc;
        NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    /// <returns></returns>
    IEnumerator GetRankData()
    {
        NetLoading.GetInstance().ShowLoading();
        WWWForm _form = new WWWForm();
        _form.AddField("access_token", PlayerInfo.instance.playerData.channel);
        _form.AddField("appkey", "YOUR_WEIBO_APP_KEY");
        // Asks for this level's rank group and includes the player's own rank in the reply.
        _form.AddField("rank_key", 1);
        _form.AddField("rank_group", levelID);
        _form.AddField("scope", 0);
        _form.AddField("period", 0);
        _form.AddField("my_rank", 1);
        string _url = "http://m.game.weibo.cn/api/mgp/rank/show";
        WWW getData = new WWW(_url, _form);
        NetLoading.GetInstance().EndLoading();
        yield return getData;
        JSONObject _json = new JSONObject(getData.text);
        if (_json != null)
        {
            int _order = -1;
            int _beforeOrder = -1;
            // A reply carrying an "error" field is ignored, so no share panel appears.
            if (_json.HasField("error"))
            {
            }
            else
            {
                // The previous order comes from the rank object cached in player data, and the new
                // one from my_rank in the reply.
                _beforeOrder = (int)PlayerInfo.instance.playerData.myLevelRankeObject.GetField("order").n;
                bool _isFirst = false;
                JSONObject _rankJsonObject = _json.GetField("ranks");
                List<JSONObject> _currentRankList = _rankJsonObject.list;
                JSONObject _selfObj = _json.GetField("my_rank");
                _order = (int)_selfObj.GetField("order").n;
                // Rank 1 opens the first-place panel and skips the overtake check.
                if (_order == 1)
                {
                    Debug.Log("第一:：");
                    FirstStart();
                    _isFirst = true;
                }
                if (!_isFirst)
                {
                    List<JSONObject> _beforeList = PlayerInfo.instance.playerData.levelRankList;
                    // Only an improved rank leads to the overtake panel. It keeps friends whose
                    // cached order was ahead of the old rank and is now behind the new one.
                    // Example: old rank 5, new rank 2, cached orders 1, 2, 3, 4, 6: those ahead
                    // are 1 to 4, and those overtaken are 3 and 4.
                    if (_order < _beforeOrder)
                    {
                        _beforeRankList2 = new List<JSONObject>();
                        List<JSONObject> _aheadList = new List<JSONObject>();
                        foreach (JSONObject _friend in _beforeList)
                        {
                            if (_beforeOrder > (int)_friend.GetField("order").n)
                            {
                                _aheadList.Add(_friend);
                            }
                        }
                        foreach (JSONObject _aheadFriend in _aheadList)
                        {
                            if (_order < (int)_aheadFriend.GetField("order").n)
                            {
                                _beforeRankList2.Add(_aheadFriend);
                            }
                        }
                        // BestStart applies its own gates, so the list can be built without any
                        // panel appearing.
                        BestStart();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 协程播放 关卡星星
    /// </summary>
    /// <param name="time"> 每个星星播放的时间间隔</param>
    /// <param name="starTrans">要播放的第几个星星</param>
    /// <returns></returns>
    IEnumerator StartShowLevelStar(float time, Transform starTrans)
    {
        // Waits the interval, then re-enters CheckStarLevel, which drives the loop.
        yield return new WaitForSeconds(time);

        CheckStarLevel();
    }


    void Update()
    {
        // Does nothing until isStarFinish is true. While offline it unlocks the buttons on every
        // frame and never clears the flag. While online it shows the loading overlay as long as
        // the sync is pending and the buttons are locked.
        if (isStarFinish)//如果星星动画已经播放完毕则向服务器进行同步数据
        {
            if (!LinesDefine.IsConnnet)
            {
                isBtnCanClick = true;
                return;
            }
            if (!isSysFinish)//如果系统同步也完成
            {
                if (!isBtnCanClick)
                {
                    NetLoading.GetInstance().ShowLoading();
                }
            }
            else
            {
                // After a successful sync the cached character data is shown, except on levels
                // where the guide hands out the character.
                if (isSysSuc)
                {
                    if (!GuideDataManager.instance.IsGuideGetCharacterLevel(CustomsDataList.GetInstance().levelData.levelManager.levelID))
                    {
                        PlayerInfo.instance.characterList.ShowCacheCharacterData();
                    }
                }
                else
                {
                    //先检查是否已经解锁角色，如果没解锁则显示新角色
                    LevelScoreAndDropsData mydata = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(CustomsDataList.GetInstance().levelData.levelManager.levelID);
                    // After a failed sync the level's role is looked up locally. If it is missing,
                    // it is added with newOne and announced, unless the guide handles this level.
                    PlayerCharacterData uplockedCharacter = PlayerInfo.instance.characterList.getOneByID(mydata.roleId);
                    if (uplockedCharacter == null)
                    {
                        isBtnCanClick = false;
                        PlayerInfo.instance.characterList.newOne(mydata.roleId);
                        if (!GuideDataManager.instance.IsGuideGetCharacterLevel(CustomsDataList.GetInstance().levelData.levelManager.levelID))
                        {
                            PlayerInfo.instance.characterList.ShowNewCharacter(mydata.roleId, null);
                        }
                    }
                }
                // Clearing both flags makes this branch run once. A later isStarFinish would wait
                // for a new sync completion.
                isBtnCanClick = true;
                isSysFinish = false;
                isStarFinish = false; //结束
            }
        }
    }
    /// <summary>
    /// 关卡结束后 星星的动画
    /// </summary>
    private void StartLevelStarReward()
    {
        // For each earned star, launches a virus flyer 3 units left of the star and a germ flyer 3
        // units right of it, each only when its raw count is above zero. Every flyer is counted in
        // rewardFlyNum as it is created. Example: 3 stars, virus 5 and germs 0 give three flyers.
        for (int index = 1; index <= levelStar; index++)
        {
            Transform starTrans = star.FindChild("Star" + index);
            Vector3 startVec3 = new Vector3(starTrans.position.x - 3, starTrans.position.y, starTrans.position.z);
            Sprite showSpr = WelrotroSprite.LoadSprite("Viru_Top", "PublicTexture");
            if (virusNum > 0)
            {
                rewardFlyNum++;
                CreateLevelFlyReward(startVec3, showSpr, virusImage.transform.position, 0.25f, AddTargetVirusNum);
            }

            startVec3 = new Vector3(starTrans.position.x + 3, starTrans.position.y, starTrans.position.z);
            showSpr = WelrotroSprite.LoadSprite("Germ_Top", "PublicTexture");
            if (gremsNum > 0)
            {
                rewardFlyNum++;
                CreateLevelFlyReward(startVec3, showSpr, germsImage.transform.position, 0.25f, AddTargetGremsNum);
            }
        }
    }

    /// <summary>
    /// Each landed flyer adds 10 % of the raw count, at least 1, truncated to an int. Example:
    /// virusNum 5 gives max(1, 0.5) = 1, so three stars add 3; virusNum 25 gives 2.5, truncated to
    /// 2, so three stars add 6.
    /// </summary>
    public void AddTargetVirusNum()
    {
        float bonus = virusNum * 0.1f;
        bonus = Mathf.Max(1, bonus);
        virusTargetNum += (int)bonus;
        RewardFlyOver();
    }

    /// <summary>
    /// The same rule for germs: 47 germs give 4.7, which truncates to 4 per flyer.
    /// </summary>
    public void AddTargetGremsNum()
    {
        float bonus = gremsNum * 0.1f;
        bonus = Mathf.Max(1, bonus);
        gremsTargetNum += (int)bonus;
        RewardFlyOver();
    }

    /// <summary>
    /// The level-over data is sent once the last star reward has landed and added its bonus.
    /// </summary>
    void RewardFlyOver()
    {
        // Only the call that brings the count to zero sends, so sendMessage runs once per
        // sequence.
        rewardFlyNum--;
        if (rewardFlyNum == 0)
        {
            sendMessage();
        }
    }

    /// <summary>
    /// 动态生成移动的对象
    /// </summary>
    /// <param name="startVec3_"></param>
    /// <param name="showSpr_"></param>
    /// <param name="targetVec3_"></param>
    /// <param name="flyTimes_"></param>
    /// <param name="callBack_"></param>
    private void CreateLevelFlyReward(Vector3 startVec3_, Sprite showSpr_, Vector3 targetVec3_, float flyTimes_, MoveAni.MoveDelegate callBack_)
    {
        // Clones the flyer prefab under this object at scale 1 and places it at the start
        // position. It passes the sprite, the target, the speed and the landing delegate to
        // MapLevelFlyReward. The bonus methods and RewardFlyOver depend on that delegate running
        // once per flyer.
        Transform flyOBJ = Instantiate(rewardFlyTrans) as Transform;
        flyOBJ.parent = transform;

        flyOBJ.localScale = new Vector3(1f, 1f, 1f);
        flyOBJ.position = startVec3_;

        MapLevelFlyReward levelFlyReward = flyOBJ.GetComponent<MapLevelFlyReward>();
        levelFlyReward.InitFlyImage(showSpr_);
        levelFlyReward.targetPos = targetVec3_;
        levelFlyReward.speed = flyTimes_;
        levelFlyReward.delMove = callBack_;
    }

    /// <summary>
    /// 发送消息到服务器 消息否可显示
    /// </summary>
    public void sendMessage()
    {
        int levelcode = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        // Help levels also report the help result for their message code before the level-over
        // upload.
        if (CustomsDataList.GetInstance()._levelType == CustomsDataList.LEVEL_TYPE.HELP_LEVEL)
        {
            LinesGameHttp.GetInstance().HelpResult(null, PlayerInfo.instance.playerData.playerID,
                CustomsDataList.GetInstance().messageData.messageHelp.messageCode + "", 0);
        }
        // The reward sent is the target counts, bonuses included. allLevelNum grows by one on
        // every win.
        HttpLevelOverReward data = new HttpLevelOverReward();
        data.addDiamonds = diamondTargetNum;
        data.addGerms = gremsTargetNum;
        data.addKeyNum = keyTargetNum;
        data.addVirus = virusTargetNum;
        data.allLevelNum = PlayerInfo.instance.playerData.allLevelNum + 1;
        // maxLevel advances only when the cleared level is at or beyond the current max. Example:
        // with max 30, clearing level 30 sends 31, while replaying level 12 sends 30.
        if (levelcode >= PlayerInfo.instance.playerData.maxLevel)
        {
            data.maxLevel = PlayerInfo.instance.playerData.maxLevel + 1;
        }
        else
        {
            data.maxLevel = PlayerInfo.instance.playerData.maxLevel;
        }
        data.playerRemainEnergy = PlayerInfo.instance.playerData.playerRemainEnergy;
        // Reward-type levels attach the active limited-time buff id.
        if (CustomsDataList.GetInstance()._levelType == CustomsDataList.LEVEL_TYPE.REWARD_LEVEL)
        {
            data.buffID = HttpLimitedTimeReward.GetInstance().BuffID;
        }
        // The same payload goes to the server and to the local player action log.
        LinesGameHttp.GetInstance().UpdatalevelOverData(null, PlayerInfo.instance.playerData.playerID, levelcode, data);
        PlayerGameActionInfo.GetInstance().CreateLevelOverAction(PlayerInfo.instance.playerData.playerID, levelcode, data);
    }

    /// <summary>
    /// 冒险按钮的事件
    /// </summary>
    public void GreatBtnOnClick()
    {
        // Returns to the map without checking isBtnCanClick. It also resets the game animation
        // speed to 1 and refreshes the big map.
        MainMap_Change.changeInstance.Map1();
        loadPetIconOverCallBack.ChoseAssetsBundle(null);
        Debug.Log("ssssssssssssssssss" + PlayerInfo.instance.playerData.maxLevel);
        LinesDefine.GAME_ANIMATION_SPEED = 1.0f;
        Big_Map_Main.UpBigMap();
    }

    /// <summary>
    /// Maps a count to a step by range: 1–100 gives 1, 101–1000 gives 11, and 1001–10000 gives 111.
    /// Anything else, including 0, negatives and values above 10000, gives 1111.
    /// </summary>
    int ChangeNum(int num)
    {
        if (num > 0 && num <= 100)
        {
            return 1;
        }
        else if (num > 100 && num <= 1000)
        {
            return 11;
        }
        else if (num > 1000 && num <= 10000)
        {
            return 111;
        }
        else
        {
            return 1111;
        }

    }

    /// <summary>
    /// 点击继续游戏
    /// </summary>
    public void OnClickClose()
    {
        // Ignored until isBtnCanClick is set, so the escape key registered in Awake cannot leave
        // before the sync or offline unlock. It tears down the battle scene and releases its asset
        // names before switching back to the map.
        if (!isBtnCanClick)
        {
            return;
        }
        MainMap_Change.DestoryBattleScene();
        battleLogic.RemoveUseAssetName();
        MainMap_Change.changeInstance.Map1();
        Big_Map_Main.UpBigMap();
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        // Only shows a prompt. Nothing is closed or saved here.
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("退出游戏点击成功", "PlayerInfoUICanvas");
    }

    /// <summary>
    /// 排名第一时显示分享面板
    /// </summary>
    public void FirstStart()
    {
        // Each gate returns quietly: share rewards off, FirstTime already 1, a guide showing, or
        // the five-star board pending. Otherwise the first-place panel is created with type 6, if
        // its prefab is set.
        if (!MapLevelWin.isShowShareReward)    // 是否显示分享的招牌
        {
            return;
        }
        if (PlayerInfo.instance.playerData.FirstTime == 1)
        {
            return;
        }
        if (isInGuilding)  // 新手引导的时候不显示
        {
            return;
        }
        if (isShowFiveStar)
        {
            return;
        }
        if (FirstPass != null)
        {
            Debug.Log("进入排名第一板子");
            generatePass(FirstPass, null, 6);
        }
        else
        {
            Debug.Log("没有进入排名第一板子");
        }
    }
    public void BestStart()
    {

        // Same gates as FirstStart except FirstTime. If its prefab is set, it creates the overtake
        // panel with type 5.
        if (!MapLevelWin.isShowShareReward)    // 是否显示分享的招牌
        {
            return;
        }
        if (isInGuilding)  // 新手引导的时候不显示
        {
            return;
        }
        if (isShowFiveStar)
        {
            return;
        }
        if (BestPass != null)
        {
            generatePass(BestPass, null, 5);
            Debug.Log("进入超越好友的面板");
        }
        else
        {
            Debug.Log("没有进入超越好友的面板");
        }
    }

    public void BestStartWEIBO()
    {
        // Builds the mentions by appending "@" and each overtaken friend's screen_name with no
        // separator. A null list leaves the plain share message.
        string mentions = string.Empty;
        if (_beforeRankList2 != null)
        {
            foreach (JSONObject obj in _beforeRankList2)
            {
                mentions = mentions + "@" + obj.GetField("user").GetField("screen_name").str;
            }
        }
        NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage1 + mentions, "http://share.example/unity/image/weibo1.jpg", ShareWeiBoMessageSuccess1, true);
    }

    public void japanyes()
    {
        // japanyes and taiguoyes open the region panels with types 8 and 9. The region query
        // handlers call them when the status is "2".
        generatePass(JapanPass, null, 8);
    }
    public void taiguoyes()
    {
        generatePass(TaiguoPass, null, 9);
    }
    public void generatePass(WinoneFirst passPrefab, List<JSONObject> _list, int number)
    {
        // Instantiates the panel, tags it with the share type and a back-reference to this screen,
        // and places it beside this object at local z -2. Only one panel is tracked, so a second
        // call replaces both CommonPass1 and winonefirstVoid.
        CommonPass1 = Instantiate(passPrefab) as WinoneFirst;
        winonefirstVoid = (CommonPass1).GetComponent<WinoneFirst>();
        winonefirstVoid.number = number;
        winonefirstVoid.maplevelwin = this;
        CommonPass1.transform.parent = this.gameObject.transform.parent;
        (CommonPass1).transform.localPosition = new Vector3(0, 0, -2);
        (CommonPass1).transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 生成宠物图鉴的
    /// </summary>
    public void displayervoid()
    {
        // Needs a connection; otherwise a prompt is shown and nothing is created.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能需联网，请检查您的网络状态！", "PlayerInfoUICanvas");
            return;
        }
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOff, TalkDataManager.ShowOffEvent, 1);
        // The displayer field acts only as a switch. The instance itself is loaded from Resources
        // and then given this screen, the share switch, the level id and the score.
        if (displayer == null)
        {
            return;
        }
        GameObject prefab = Resources.Load("Prefabs/battlesences/displayPass") as GameObject;
        CommonPass2 = Instantiate(prefab) as GameObject;
        displayPass1 = CommonPass2.GetComponent<displayPass>();
        displayPass1.maplevewin = this;
        displayPass1.IsShow = isShowShareReward;
        displayPass1.Showdisplay(levelID, battleLogic.totalScore);
        CommonPass2.transform.parent = this.transform.parent;
        CommonPass2.transform.localPosition = new Vector3(0, 0, -2);
        CommonPass2.transform.localScale = Vector3.one;
    }

    #region 分享成果的协议
    /// <summary>
    /// 获取分享的结果
    /// </summary>
    /// <param name="gameEventCallBack">成功后的回调</param>
    /// <param name="_rewardType">奖励的种类</param>
    public void GetShareMessageReward0(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        // Shows the badge only when online, then posts playerID and type to getLevelShareReward.
        // Variants 0 to 5 differ only in the handler that receives the reply, and 4 and 5 go to
        // the region handlers.
        if (LinesDefine.IsConnnet)
        {
            UIimage.gameObject.SetActive(true);
        }
        else
        {
            UIimage.gameObject.SetActive(false);
        }
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack0, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }
    public void GetShareMessageReward1(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack1, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }
    public void GetShareMessageReward2(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack2, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }
    public void GetShareMessageReward3(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack3, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }
    public void GetShareMessageReward4(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack4, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }
    public void GetShareMessageReward5(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(GetShareMessageRewardPHPCallBack5, gameEventCallBack, @"PlayerLevelAction/getLevelShareReward/", _httpCommandData, null);
    }

    /// <summary>
    /// 分享优惠券后获得协议成功回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack0(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // A transport failure only invokes gameEventCallBack. Status 1 is handled below, status 2
        // is ignored silently, and any other status shows info.message.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {
                    // An empty data object means there is nothing to claim. A success prompt
                    // appears and the panel is left as it is.
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        return;
                    }
                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    // The amount is stored, and passed to the display panel only if that panel
                    // exists. A data status of "2" shows the prop icon at 0.45 scale with
                    // "+amount", and any other status hides the badge.
                    shareGoldNum = propNum;
                    if (CommonPass2 != null)
                    {
                        CommonPass2.GetComponent<displayPass>().Init(propNum);
                    }
                    if (status == "2")
                    {
                        PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                        showPropicon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + pd.Item_IconFileName, null);
                        showPropicon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        showPropicon.SetNativeSize();
                        iconnumber.text = "+" + propNum;
                    }
                    else
                    {
                        UIimage.gameObject.SetActive(false);
                    }
                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 分享超越好友后获得协议回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack1(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Same status handling as the show-off query. The prop icon and amount go into
        // winonefirstVoid, so the overtake panel must already exist.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {
                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                    // A data status of "2" replaces the panel's icon and count. The amount reaches
                    // InitNum in every case.
                    if (status == "2")
                    {
                        winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + pd.Item_IconFileName, null);
                        winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        winonefirstVoid.OneICon.SetNativeSize();
                        winonefirstVoid.OneText.text = "+" + propNum;
                    }
                    shareGoldNum = propNum;
                    winonefirstVoid.InitNum(propNum);
                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 第一名分享优惠券后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack2(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like GetShareMessageRewardPHPCallBack1, for the first-place query (type 6).
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {

                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                    if (status == "2")
                    {
                        winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + pd.Item_IconFileName, null);
                        winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        winonefirstVoid.OneICon.SetNativeSize();
                        winonefirstVoid.OneText.text = "+" + propNum;
                    }
                    shareGoldNum = propNum;
                    winonefirstVoid.InitNum(propNum);
                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 招牌菜分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack3(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Passes the amount to the coupon panel's computing script, so caidan1 must have created
        // it. The icon is not changed here.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {

                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                    shareGoldNum = propNum;
                    computing2.InitNum(propNum);

                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 日本挂架分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack4(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // A data status of "2" creates the region panel through japanyes before filling its icon.
        // Any other status starts a new ranking fetch instead, and InitNum is then called on
        // winonefirstVoid in both cases.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {

                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                    if (status == "2")
                    {
                        japanyes();
                        winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + pd.Item_IconFileName, null);
                        winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        winonefirstVoid.OneICon.SetNativeSize();
                        winonefirstVoid.OneText.text = "+" + propNum;
                    }
                    else
                    {
                        StartCoroutine(GetRankData());
                    }
                    shareGoldNum = propNum;
                    winonefirstVoid.InitNum(propNum);
                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 泰国挂架分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShareMessageRewardPHPCallBack5(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like the handler for type 8, but uses taiguoyes and type 9.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                //物品的属性数据
                if (data != null)
                {

                    List<AwardData> awardDataList = new List<AwardData>();
                    int propId = (int)data["reward"]["propID"];
                    int propNum = (int)data["reward"]["propNum"];
                    string status = (string)data["status"];
                    PropData pd = PropDataList.GetInstance().GetPropdata(propId);
                    if (status == "2")
                    {
                        taiguoyes();
                        winonefirstVoid.OneICon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + pd.Item_IconFileName, null);
                        winonefirstVoid.OneICon.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        winonefirstVoid.OneICon.SetNativeSize();
                        winonefirstVoid.OneText.text = "+" + propNum;
                    }
                    else
                    {
                        StartCoroutine(GetRankData());
                    }
                    shareGoldNum = propNum;
                    winonefirstVoid.InitNum(propNum);
                    Debug.Log("===============" + propId + "  " + propNum);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else if (code != 2)
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }
    #endregion
    #region 通关翻倍奖励 协议请求
    /// <summary>
    /// 领取分享奖励
    /// </summary>
    /// <param name="gameEventCallBack">成功后的回调</param>
    /// <param name="_rewardType">奖励的种类</param>
    public void berewardedwith0(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        // Claims a share reward by posting playerID and type to addLevelShareReward. Handlers
        // berewardedwithhome0 to 5 differ only in which panel anchors the award popup.
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome0, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void berewardedwith1(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome1, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void berewardedwith2(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome2, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void berewardedwith3(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome3, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void berewardedwith4(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome4, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void berewardedwith5(CommandDelegateGameCallBack gameEventCallBack, int _rewardType)
    {
        rewardType = _rewardType;
        HttpFormData _httpCommandData = new HttpFormData();
        _httpCommandData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        _httpCommandData.AddField("type", _rewardType);
        HttpCommandByPhp _httpPHPCommand = new HttpCommandByPhp();
        _httpPHPCommand.HttpCommandByPHP(berewardedwithhome5, gameEventCallBack, @"PlayerLevelAction/addLevelShareReward/", _httpCommandData, null);
    }
    public void ShowAddGold()
    {
        // Each AddGold method claims one fixed type: show-off 4, overtake 5, first place 6,
        // signboard 7, and the region panels 8 and 9.
        berewardedwith0(GetShareMessageSuccessCallBack, 4);
    }
    public void BestAddGold()
    {
        berewardedwith1(GetShareMessageSuccessCallBack, 5);
    }
    public void FirstAddGold()
    {
        berewardedwith2(GetShareMessageSuccessCallBack, 6);
    }
    public void CaiDadAddGold()
    {
        berewardedwith3(GetShareMessageSuccessCallBack, 7);
    }
    public void JapanAddGold()
    {
        berewardedwith4(GetShareMessageSuccessCallBack, 8);
    }
    public void TaiguoAddGold()
    {
        berewardedwith5(GetShareMessageSuccessCallBack, 9);
    }
    /// <summary>
    /// 分享优惠券后获得协议回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome0(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Unlike the query handlers, every status other than 1 shows info.message here, including
        // 2.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    // An empty data object shows a success prompt and closes all share panels
                    // through DestoryFenxiang.
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    // Adds propNum to the local gold total and hides the badge.
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                    UIimage.gameObject.SetActive(false);
                }

                // The popup is anchored on CommonPass2, so the display panel must still exist. If
                // data is null, the popup is shown with an empty list.
                AwardManager.GetInstance().ShowAward(awardDataList, CommonPass2.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 分享超越好友后获得协议回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome1(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like the show-off claim, but anchors the popup on CommonPass1 and leaves the badge
        // alone.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                }

                AwardManager.GetInstance().ShowAward(awardDataList, CommonPass1.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 第一名分享优惠券后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome2(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like berewardedwithhome1, for the first-place claim (type 6).
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                }

                AwardManager.GetInstance().ShowAward(awardDataList, CommonPass1.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 招牌菜分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome3(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like the other claims, but anchors the popup on the coupon panel computing1, which
        // caidan1 creates.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                }

                AwardManager.GetInstance().ShowAward(awardDataList, computing1.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 日本挂架分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome4(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like berewardedwithhome1, for the region claim of type 8.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                }

                AwardManager.GetInstance().ShowAward(awardDataList, CommonPass1.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }

    /// <summary>
    /// 泰国挂架分享成功后回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void berewardedwithhome5(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Works like berewardedwithhome1, for the region claim of type 9.
        if (isSuccess)
        {
            JsonData jsonData = JsonMapper.ToObject(result);
            int code = (int)jsonData["status"];
            if (code == 1)
            {
                JsonData data = jsonData["data"];
                Debug.Log("返回的使得很慢的东西呢？" + data);
                List<AwardData> awardDataList = new List<AwardData>();
                //物品的属性数据
                if (data != null)
                {
                    if (data.Count == 0)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("分享成功", "PlayerInfoUICanvas");
                        DestoryFenxiang();
                        return;
                    }
                    int propId = (int)data["propID"];
                    int propNum = (int)data["propNum"];
                    AwardData awardData = new AwardData(propId, propNum);
                    PlayerInfo.instance.playerData.playerGolds += propNum;
                    awardDataList.Add(awardData);
                }

                AwardManager.GetInstance().ShowAward(awardDataList, CommonPass1.transform, 1);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            }
            else
            {
                string errorMessage = (string)jsonData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(errorMessage, "PlayerInfoUICanvas");
            }
        }
        else
        {
            if (gameEventCallBack != null)
            {
                gameEventCallBack(isSuccess);
            }
        }
    }
    #endregion

    public void SysSignCallBack(bool isSuc)
    {
        // Ignores isSuc and always shows the cached character data.
        PlayerInfo.instance.characterList.ShowCacheCharacterData();
    }
    //重新开始游戏  
    public void RestartGame()
    {
        // Locked until isBtnCanClick is set. The common path prepares level levelID + 1, not the
        // level just played.
        if (!isBtnCanClick)
        {
            return;
        }
        int lastLevel = 140;
        if (lmData.levelID == lastLevel)
        {
            MainMap_Change.changeInstance.MapTips();
        }
        // Every level that is a multiple of 60 restores the 3D scene, tears down the battle and
        // moves on through ChangeScene, instead of preparing the next level.
        if (lmData.levelID % 60 == 0)
        {
            MainMap_Change.changeInstance.Sences3D.SetActive(true);
            MainMap_Change.changeInstance.sakuraCamera.active = false;
            MainMap_Change.DestoryBattleScene();
            battleLogic.RemoveUseAssetName();
            MainMap_Change.changeInstance.Map1();
            if (lmData.levelID != lastLevel)
            {
                ChangeScene.TryToAfterScene();
            }
        }
        else
        {
            // If the highest open level is below this one, the screen closes with a network
            // failure prompt instead.
            if (LevelRecordDataList.GetInstance().GetMaxOpenLevel() < lmData.levelID)
            {
                OnClickClose();
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("网络连接失败", "PlayerInfoUICanvas");
                return;
            }
            // The next level's attack preparation is skipped while the guide view's show flag is
            // set. The battle is torn down either way.
            if (!GuideViewManager.instance.callStatShowWhenOnShow)
            {
                MainMap_Change.changeInstance.AttackPrepare(lmData.levelID + 1);
            }
            MainMap_Change.changeInstance.Sences3D.SetActive(true);
            MainMap_Change.changeInstance.sakuraCamera.active = false;
            MainMap_Change.DestoryBattleScene();
            battleLogic.RemoveUseAssetName();
            MainMap_Change.changeInstance.Map1();
        }
    }

    #region
    public void myClick()
    {
        Debug.Log("myclick");
    }
    /// <summary>
    /// 发起招牌菜分享请求
    /// </summary>
    public void caidan1()
    {
        // Needs a connection. It creates the coupon panel beside this object, hands it the coupon
        // text and image URL, and hides the signboard and its button until CaidanExit restores
        // them.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能需联网，请检查您的网络状态！", "PlayerInfoUICanvas");
            return;
        }
        TalkDataManager.getInstance().TalkData(TalkDataManager.colorEgg, TalkDataManager.colorEggEvent, 1);
        computing1 = Instantiate(caidanUI) as GameObject;
        computing2 = computing1.GetComponent<computing>();
        computing2.maplevelwin = this;
        computing2.createimage(caidanhua, Imageurl);
        computing1.transform.parent = this.gameObject.transform.parent;
        (computing1).transform.localPosition = new Vector3(0, 0, -2);
        (computing1).transform.localScale = Vector3.one;
        caidan.gameObject.SetActive(false);
        caidanbutton.gameObject.SetActive(false);
    }
    public void CaidanExit()
    {
        caidan.gameObject.SetActive(true);
        caidanbutton.gameObject.SetActive(true);
    }

    #endregion
    void OnDestroy()
    {
        // Pops the escape handler pushed in Awake, so the key manager stops calling OnClickClose
        // on a destroyed screen.
        KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
    }
}
