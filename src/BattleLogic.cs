/*
 * Runs one battle level, from setup through win or loss. Awake reads the current level from a
 * shared singleton and sets the static board size, the move budget and the copy-level flag. During
 * play it keeps the score, star rating and combo multiplier. RoundOver, run after each round,
 * refreshes the moves display, checks for a win first, and then handles running out of moves. A
 * win locks input, plays the clear effect, and launches one reward flight per leftover move, one
 * after another, until the monster's LevelOver is called. Result boards, music and scenes load
 * from asset bundles in coroutines that poll IsRequestDone once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using WelroTro.Data.Level;
using WelroTro;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
using LitJson;
using UnityEngine.UI;


/// <summary>
/// 关卡战斗处理逻辑
/// </summary>
public class BattleLogic : MonoBehaviour
{
    /// <summary>
    /// Gates the five-moves-left animation so it plays only the first time ShowLessRound sees five
    /// or fewer moves; it is incremented after that first time and never reset here.
    /// </summary>
    public int dongci = 1;
    public RectTransform battleResultParent; //战斗结算界面的挂载父节点
    public Loststart losterstart; //失败启动Loststart脚本
    public ComboUI commboui; //连消效果面板

    public Text numbertext; // 胜利时剩余步数的呈现
    public Text numbtext1; //剩余步数显示
    public WinRoundStartAni winRoundStartAni; //胜利结算奖励开始飞行动画

    public int battleRewardDiamonds; // 战斗钻石奖励
    public int battleRewardGerms; // 战斗菌毒奖励
    public int battleRewardVirus; // 战斗菌毒奖励
    public int battleRewardKeys; // 战斗钥匙奖励
    public BattlePet battlePet; //战斗中的小鸡
    public BattleMoster battleMoster; //战斗中的怪物
    public Map_Main mainCameras; //主屏幕
    public PetManagerShow petManagerShow; //游戏宠物管理
    public BlockManager blockManager; //主程序
    public Transform targetNotice; //提示

    public Color[] colorlist;

    /// <summary>
    /// These statics start from LinesDefine but are overwritten in Awake with the level's width and
    /// height, so GetIndex gives different results before and after Awake.
    /// </summary>
    public static int MAP_SIZE_X = LinesDefine.MAP_SIZE_X;
    public static int MAP_SIZE_Y = LinesDefine.MAP_SIZE_Y;

    public Text Fractionnumber; //频繁分数加分数动画

    public ImageNum imagenum; //飞行、回合数字动画组件

    /// <summary>
    /// 目标管理
    /// </summary>
    public LevelTargetManager targetManager;

    public GameObject petAttackAniLayer; // 用于放置小鸡外的攻击层

    private bool Xs = true;

    /// <summary>
    /// 关卡开始界面Ready-GO!动画
    /// </summary>
    public BattleStartReadyAnimation startReadyAnimation;

    public GoalsDialog goalsdial;

    public BattleSencesAddress battlesencesaddress;

    /// <summary>
    /// Set to true only when guide step 26 starts in BeginLevelGuild; nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool hasGuideCaiHong;

    /// <summary>
    /// 战斗结算板的赋予节点
    /// </summary>
    public Transform battleOverTransformContainer;

    public Transform mapLevelWinTransform;

    public Camera downCamera;
    public Button pauseButton;
    public ImageNum roundText;

    /// <summary>
    /// Holds 0 to 3 and is written only by CheckLevelStar.
    /// </summary>
    [HideInInspector]
    public int levelStar;

    /// <summary>
    /// Set true by ShowLessRound once five or fewer moves remain, and set false again when a win
    /// begins.
    /// </summary>
    public bool truess;
    public GameObject trues;
    public Image RoundBackImage;
    public Sprite[] RoundBackImages;
    public bool lastPlayerEventState;
    public int levelMoves;
    private float time_time;
    public bool truesss;
    /// <summary>
    /// Flights still to launch in the win reward sequence; OneFlyOver decrements it and CreateFly
    /// stops at zero.
    /// </summary>
    public int WinFlyNum;
    /// <summary>
    /// Set to the leftover move count in WinBombStart and to the flight count in
    /// CreateWinFlyReward; each flight's index is derived from it.
    /// </summary>
    private int WinFlyNumMax;
    public TestChangeSpriteASD posConvert;
    public Vector3 WinFlyRootPos;
    public WinRoundFly roundFlyPrefabs;
    public BattleMidWord midWord;
    public GameObject leaveStepHeartAnimator;
    public BattleClearEffect battleClearEffect;
    public GameObject caiHongItemGameObject;
    public GameObject chuiZiItemGameObject;
    public GameObject jiNengItemGameObject;
    public GameObject refreshItemGameObject;
    public GameObject laJiaoItemGameObject;
    public GameObject bombItemGameObject;
    public PropsBattlesMgr propsBattlesMgr;
    public bool isMonsterThrowing;
    public DateTime dateTime;
    public GameObject CharacterPropertyObj;
    public bool isCopyLevel;
    /// <summary>
    /// Candidate blocks for reward flights, rebuilt by CreateWinFlyReward. Each picked block is
    /// removed, so no block gets two flights.
    /// </summary>
    private ArrayList enbaleTargets;

    /// <summary>
    /// Re-reads the singleton on every access, so after ReadLevelData in the restart methods this
    /// returns the newly loaded level.
    /// </summary>
    public WelroTro.Data.Level.LevelData currentLevelData
    {
        get { return CustomsDataList.GetInstance().levelData; }
    }

    /// <summary>
    /// Row-major index: with MAP_SIZE_X = 9, cell (2,3) gives 3*9+2 = 29. Returns -1 for a negative
    /// coordinate or for an index at or past width*height.
    /// </summary>
    public static int GetIndex(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            return -1;
        }
        int index = y * MAP_SIZE_X + x;
        if (index >= MAP_SIZE_X * MAP_SIZE_Y)
        {
            return -1;
        }
        return index;
    }

    /// <summary>
    /// Copy levels always use 101. Levels 21 to 140 map in bands of 20: 21→2, 40→2, 41→3, 140→7.
    /// Levels 1 to 20, levels above 140 and any other id use 1.
    /// </summary>
    public int getBattleBasicUIIndex()
    {
        if (isCopyLevel)
        {
            return 101;
        }
        int uiIndex = 1;
        int levelID = currentLevelData.levelManager.levelID;
        if (levelID > 20 && levelID <= 140)
        {
            uiIndex = (levelID - 1) / 20 + 1;
        }
        return uiIndex;
    }

    /// <summary>
    /// The order matters: the board size and base moves are read first, and CheckAndAddstemItem
    /// then adds its bonus to levelMoves before Start displays it.
    /// </summary>
    private void Awake()
    {
        goalsdial.blockManager = blockManager;
        // Confirming the goals dialog starts the level guide check.
        goalsdial.CallBck = BeginLevelGuild;

        MAP_SIZE_X = currentLevelData.levelManager.width;
        MAP_SIZE_Y = currentLevelData.levelManager.height;
		//设置可走的步数为关卡配置的步数
        levelMoves = currentLevelData.levelManager.levelMoves;
        //如果良略道具已购买,增加消除可走的步数
        CheckAndAddstemItem();

        // Clears the battle item's damage-doubling value so the new battle starts from zero.
        blockManager.battleItem.damgeDouble = 0;
        trues = GameObject.Find("firstNum");
        if (trues != null)
        {
            trues.active = true;
        }
        TDGAMission.OnBegin(currentLevelData.levelManager.levelID.ToString());
        LinesDefine.GameState = (int) (GAME_STATE.GS_START);
        dateTime = DateTime.Now;

        LevelScoreAndDropsData levelScoreDrops =
            LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(currentLevelData.levelManager.levelID);
        // The level type comes from the score/drop table. The asset-side force flag then overrides
        // it to false, and the score UI is shown only for non-copy levels.
        isCopyLevel = levelScoreDrops.levelType == LevelScoreAndDropsData.LevelType.Type_CopyLevel ? true : false;
        if (AssetResources.instance.isForceCnageCopy)
        {
            isCopyLevel = false;
        }
        battlesencesaddress.SetScoreUIVisible(!isCopyLevel);

        Dictionary<string, BundleFile> bundleFilesCache = AssetResources.instance.bundleFiles;

        string bundleFileNames = "\n";
        foreach (KeyValuePair<string, BundleFile> pair in bundleFilesCache)
        {
            bundleFileNames = bundleFileNames + pair.Value.asset.name + "  ";
        }
    }

    /// <summary>
    /// Chooses a guide by the main guide step. Steps 3, 6 and 18 also require level 1, 3 or 4;
    /// steps 26, 35, 44, 50, 57 and 71 apply on any level. Since a single step value matches at
    /// most one branch, at most one guide starts. isInGuide is set here and cleared by the panel
    /// callbacks.
    /// </summary>
    public void BeginLevelGuild()
    {
        bool isStartGuild = false;
        int guideStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (guideStep == 3 && currentLevelData.levelManager.levelID == 1)
        {
            GuildLeve(1, "Prefabs/Guide/GuideBattle_1");
            isStartGuild = true;
        }

        if (guideStep == 6 && currentLevelData.levelManager.levelID == 3)
        {
            GuildLeve(3, "Prefabs/Guide/GuideBattle_2");
            isStartGuild = true;
        }
        if (guideStep == 18 && currentLevelData.levelManager.levelID == 4)
        {
            GuildLeve(4, "Prefabs/Guide/GuideBattle_3", GuildLevel4NextCallBack);
            isStartGuild = true;
        }
        if (guideStep == 26)
        {
            // Step 26: the guide view highlights caiHongItemGameObject and returns a parent for
            // the animation prefab. When the item button fires guildCallFun, its layer settings
            // are restored and the guide background and animation are destroyed.
            hasGuideCaiHong = true;

            GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject,
                caiHongItemGameObject, GuideDataManager.GuideType.MainGuide, 26);
            Transform parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);

            GameObject animationObj = GuildLeve(8, "Prefabs/Guide/Guide_0_8_1", null, parent);
            caiHongItemGameObject.GetComponent<UsePropButton>().GuildSendItem();
            caiHongItemGameObject.GetComponent<UsePropButton>().guildCallFun = () =>
            {
                StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas,
                    selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder,
                    selectObject.guideUIHasGraphRaycaster));
                Destroy(GuideViewManager.instance.guideUIBackground);
                GuideViewManager.instance.guideUIBackground = null;
                Destroy(animationObj);
            };
            isStartGuild = true;
        }
        if (guideStep == 35)
        {
            GuildLeve(10, "Prefabs/Guide/GuideBattle_10_1", GuildLevel10NextCallBack);
            isStartGuild = true;
        }
        if (guideStep == 44)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_4", 44);
            isStartGuild = true;
        }
        if (guideStep == 50)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_1", 50);
            isStartGuild = true;
        }
        if (guideStep == 57)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_5", 57);
            isStartGuild = true;
        }
        if (guideStep == 71)
        {
            GuildLevel13("Prefabs/Guide/NewFunctionItem_6", 71);
            isStartGuild = true;
        }
        if (isStartGuild)
        {
            GuideDataManager.instance.isInGuide = true;
        }
    }

    /// <summary>
    /// Restores the Canvas and GraphicRaycaster state recorded by the guide, adding or removing
    /// components to match. Destroy takes effect later in the frame, so the object is switched off,
    /// and after one frame switched on again if it still exists.
    /// </summary>
    public IEnumerator ResetUIObjectLayer(GameObject selectUIObject, bool guideUIHasCanvas_,
        bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        GraphicRaycaster caster = selectUIObject.GetComponent<GraphicRaycaster>();
        if (guideUIHasGraphRaycaster_ == false)
        {
            if (caster != null)
            {
                GameObject.Destroy(caster);
            }
        }
        else
        {
            if (caster == null)
            {
                selectUIObject.AddComponent<GraphicRaycaster>();
            }
        }
        Canvas canvas = selectUIObject.GetComponent<Canvas>();
        if (guideUIHasCanvas_ == false)
        {
            if (canvas != null)
            {
                GameObject.Destroy(canvas);
            }
        }
        else
        {
            if (canvas == null)
            {
                canvas = selectUIObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = guideUICanvasOverrideSorting_;
            canvas.sortingOrder = guideUICanvasSortingOrder;
        }
        selectUIObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        if (selectUIObject != null)
        {
            selectUIObject.SetActive(true);
        }
    }

    /// <summary>
    /// The second level-4 panel opens only if the guide is still at step 18 on level 4 when the
    /// first panel is confirmed.
    /// </summary>
    private void GuildLevel4NextCallBack()
    {
        int guideStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (guideStep == 18 && currentLevelData.levelManager.levelID == 4)
        {
            GuildLeve(4, "Prefabs/Guide/GuideBattle_4");
        }
    }

    /// <summary>
    /// Opens the next level-10 guide panel; confirming it moves on to the chuiZi item highlight in
    /// UseGuildLevel10Item.
    /// </summary>
    private void GuildLevel10NextCallBack()
    {
        GameObject guidePrefabObject = Resources.Load("Prefabs/Guide/NewFunctionItem_3") as GameObject;
        GameObject guidePanel = Instantiate(guidePrefabObject) as GameObject;
        Transform guidePanelTrans = guidePanel.transform;
        guidePanelTrans.localPosition = Vector3.zero;
        guidePanelTrans.localEulerAngles = Vector3.zero;
        guidePanelTrans.localScale = Vector3.one;
        guidePanelTrans.GetComponent<NewFunctionItem>().clickSureCallBack = UseGuildLevel10Item;
    }

    /// <summary>
    /// Shows a new-function panel. Confirming it completes the given main guide step and clears
    /// isInGuide, so the same step will not trigger again.
    /// </summary>
    private void GuildLevel13(string _prefabName, int guideStep)
    {
        GameObject guidePrefabObject = Resources.Load(_prefabName) as GameObject;
        GameObject guidePanel = Instantiate(guidePrefabObject) as GameObject;
        Transform guidePanelTrans = guidePanel.transform;
        guidePanelTrans.localPosition = Vector3.zero;
        guidePanelTrans.localEulerAngles = Vector3.zero;
        guidePanelTrans.localScale = Vector3.one;
        guidePanelTrans.GetComponent<NewFunctionItem>().clickSureCallBack = () =>
        {
            GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, guideStep);
            GuideDataManager.instance.isInGuide = false;
        };
    }

    /// <summary>
    /// The same flow as step 26, but for chuiZiItemGameObject at step 35. It runs only if the guide
    /// is still at step 35 when the panel is confirmed.
    /// </summary>
    private void UseGuildLevel10Item()
    {
        int guideStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (guideStep == 35)
        {
            GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject,
                chuiZiItemGameObject, GuideDataManager.GuideType.MainGuide, 35);
            Transform parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);
            chuiZiItemGameObject.GetComponent<UsePropButton>().GuildSendItem();
            GameObject animationObj = GuildLeve(10, "Prefabs/Guide/Guide_0_10_1", null, parent);
            chuiZiItemGameObject.GetComponent<UsePropButton>().guildCallFun = () =>
            {
                StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas,
                    selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder,
                    selectObject.guideUIHasGraphRaycaster));
                Destroy(GuideViewManager.instance.guideUIBackground);
                GuideViewManager.instance.guideUIBackground = null;
                Destroy(animationObj);
            };
        }
    }

    /// <summary>
    /// Loads the prefab from Resources and, when given a parent, attaches it first so the zeroed
    /// position, rotation and unit scale are relative to that parent. With no callback, confirming
    /// the panel just clears isInGuide. The instance is returned so callers can destroy it later.
    /// </summary>
    private GameObject GuildLeve(int _level, string prefabName, GuideBattleGamePlay.GuidePanelClickSure callback = null, Transform parent = null)
    {
        GameObject guidePrefabObject = Resources.Load(prefabName) as GameObject;
        GameObject guidePanel = Instantiate(guidePrefabObject) as GameObject;
        if (parent != null)
        {
            guidePanel.transform.SetParent(parent);
        }
        Transform guidePanelTrans = guidePanel.transform;
        guidePanelTrans.localPosition = Vector3.zero;
        guidePanelTrans.localEulerAngles = Vector3.zero;
        guidePanelTrans.localScale = Vector3.one;
        guidePanelTrans.GetComponent<GuideBattleGamePlay>().clickSureCallBack = callback;
        if (callback == null)
        {
            guidePanelTrans.GetComponent<GuideBattleGamePlay>().clickSureCallBack = () =>
            {
                GuideDataManager.instance.isInGuide = false;
            };
        }
        return guidePanel;
    }

    /// <summary>
    /// 检查战前道具,存在加步数道具时增加可走的步数
    /// </summary>
    public void CheckAndAddstemItem()
    {
        // Only the first pre-battle item with Num of at least 1 whose prop has skill id 7 counts,
        // because of the break. For example, 20 base moves plus a value of 5 gives 25.
        List<BattlePreData> preDataList = BattlePreDataManager.Instance.GetBattlePreList();
        foreach (BattlePreData preData in preDataList)
        {
            if (preData != null && preData.Num >= 1)
            {
                PropData propData = PropDataList.GetInstance().GetPropdata(preData.ItemId);
                if (propData != null && propData.Item_Skill_ID == 7)
                {
                    levelMoves += propData.Item_Skill_Value;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Awake, so the displays show the moves including any item bonus. comboCount starts
    /// at 1, so scores before any CaculateComboCount are not multiplied.
    /// </summary>
    void Start()
    {
        NetLoading.GetInstance().EndGameLoading();

        roundText.SetNum(levelMoves);
        numbertext.text = levelMoves + string.Empty;
        numbtext1.text = levelMoves + string.Empty;

        comboCount = 1;

        StartCoroutine(PlayMusicIEnumerator());
    }

    private string backroundMusicName = string.Empty;

    /// <summary>
    /// Releases the main map music, then picks a track by bands of 60 levels: levels 1 to 60 give 0
    /// and level 61 gives 1. An index of 16 (levels 961 to 1020) is mapped back to 1. It waits a
    /// frame at a time until the bundle is ready before playing.
    /// </summary>
    public IEnumerator PlayMusicIEnumerator()
    {
        AssetResources.instance.RemoveUseAsseteName(AssetResources.instance.currentMainMapMusicName);

        int musicIndex = (currentLevelData.levelManager.levelID - 1) / 60;
        if (musicIndex == 16)
        {
            musicIndex = 1;
        }
        backroundMusicName = "sound/Battle_BackgroundMusic_" + musicIndex;
        AssetResources.instance.AddAssetName(backroundMusicName);
        AssetResources.instance.LoadAssetBundleByName(backroundMusicName);

        while (!AssetResources.instance.IsRequestDone(backroundMusicName))
        {
            yield return 0;
        }

        WelrotroAudioSource.GetInstance().PlayMusicOnName("Battle_BackgroundMusic_" + musicIndex);
    }

    /// <summary>
    /// 获得动画层下边飞行根节点的世界坐标
    /// </summary>
    public void GetWinFlyRootPos()
    {
        // Converts the round background's canvas position to screen space, then to world space
        // through downCamera. Reward flights start from this point.
        Vector3 inPt = posConvert.CanvasToScreen(RoundBackImage.rectTransform.position);
        WinFlyRootPos = downCamera.ScreenToWorldPoint(inPt);
    }

    public void ResetLeaveStepText()
    {
        numbertext.text = levelMoves + string.Empty;
        numbtext1.text = levelMoves + string.Empty;
    }

    void Update()
    {
        // Releasing A or B spawns the lose or win board at once, with no regard to battle state.
        if (Input.GetKeyUp(KeyCode.A))
        {
            InstanceLose();
        }
        if (Input.GetKeyUp(KeyCode.B))
        {
            InstanceWin();
        }
    }

    /// <summary>
    /// The win check comes before the moves check, so a final move that completes the target wins
    /// instead of losing.
    /// </summary>
    public void RoundOver()
    {
        ShowLessRound();
        CheckLevelStar();

        if (CheckCpmplete())
        {
            return;
        }

        //步数用完
        if (levelMoves <= blockManager.roundIndex)
        {
            if (isCopyLevel == true)
            {
                InstanceLose();
            }
            else
            {
                MoveOver();
            }
        }
    }

    public void InstanceLose()
    {
        StartCoroutine(LoadResutBoardAsset("common/DuplicateLosePrefabs", "DuplicateLosePrefabs"));
    }

    public void InstanceWin()
    {
        StartCoroutine(LoadResutBoardAsset("common/DuplicateWinPrefabs", "DuplicateWinPrefabs"));

    }

    /// <summary>
    /// Registers the bundle, requests it, polls once per frame until it is loaded, then builds the
    /// board from the named prefab.
    /// </summary>
    private IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
    {

        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);

        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }

        GameObject boardPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);

        AddGameResultBoard(boardPrefab);
    }

    /// <summary>
    /// Gives whichever result component the board has a reference back to this logic. The board is
    /// parented to the canvas found by name and placed at local y 960, and all player input is
    /// turned off.
    /// </summary>
    public void AddGameResultBoard(GameObject boardPrefab)
    {
        GameObject board = Instantiate(boardPrefab) as GameObject;

        DuplicateLevelWin duplicateLevelWin = board.GetComponent<DuplicateLevelWin>();
        DuplicateLevelLose duplicateLevelLose = board.GetComponent<DuplicateLevelLose>();

        if (duplicateLevelWin != null)
        {
            duplicateLevelWin.battlelogic = this;
        }
        else if (duplicateLevelLose != null)
        {
            duplicateLevelLose.battlelogic = this;
        }
        board.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        board.transform.localPosition = new Vector3(0, 960, 0);
        board.transform.localScale = new Vector3(1, 1, 1);

        blockManager.PlayerEventEnable = false;
        blockManager.PlayerEventEnable_UI = false;
    }

    public bool hasCheckComplete = false;

    /// <summary>
    /// 判断胜利条件是否完成
    /// </summary>
    /// <returns>返回真则完成</returns>
    public bool CheckCpmplete()
    {
        // Acts only once the target is complete. hasCheckComplete is set so the ForceEnd fallback
        // skips its own call. Input, hints and the pause button are disabled before the win
        // sequence starts.
        if (targetComplete)
        {
            hasCheckComplete = true;
            CharacterPropertyObj.gameObject.SetActive(false);

            Debug.Log("CheckCpmplete targetComplete !!!");

            truess = false;
            blockManager.blockShuffle.isNotice = false;
            blockManager.enablNoticeBlocks = false;
            blockManager.PlayerEventEnable = false;
            blockManager.PlayerEventEnable_UI = false;
            commboui.HideCombo();
            midWord.ShowWinWord();
            pauseButton.enabled = false;
            if (PlayerInfo.instance.playerData.maxLevel <= currentLevelData.levelManager.levelID &&
                currentLevelData.levelManager.levelID >=
                WelrotroConfig.instance().getConfigValueInt("UnlockMissionSuccessGerm"))
            {
                BattleWin();
            }
            else
            {
                BattleWin();
            }
            return true;
        }
        return false;
    }

    public void BattleOver()
    {
        battleMoster.LevelOver();
    }

    /// <summary>
    /// With a clear effect present, input and the leftover-step warnings are shut off, and the
    /// effect calls StepConvertBomSkill when it finishes. The pet win pose plays either way.
    /// </summary>
    void BattleWin()
    {
        if (battleClearEffect != null)
        {
            showLeftStepAnimation = false;
            truess = false;
            blockManager.blockShuffle.isNotice = false;
            blockManager.enablNoticeBlocks = false;
            blockManager.PlayerEventEnable = false;
            blockManager.PlayerEventEnable_UI = false;
            pauseButton.enabled = false;

            battleClearEffect.ShowClearEffect(StepConvertBomSkill);
        }

        battlePet.SetPetWin();
    }

    public void PlayWinWord()
    {
        commboui.HideCombo();
        midWord.ShowWinWord();
    }

    /// <summary>
    /// Called when the clear effect ends; it starts the delayed reward flights.
    /// </summary>
    void StepConvertBomSkill()
    {
        winRoundStartAni.AddFlyDelay();
    }

    /// <summary>
    /// 触发炸炸
    /// </summary>
    public void WinBombStart()
    {
        // Records the leftover moves: 25 moves with roundIndex 18 gives 7.
        WinFlyNumMax = levelMoves - blockManager.roundIndex;
        blockManager.WinBom2();
    }

    /// <summary>
    /// 检查游戏星级
    /// </summary>
    public void CheckLevelStar()
    {
        // Star thresholds are thirds of maxScore. With maxScore 3000: below 1000 gives 0, 1000 to
        // 1999 gives 1, 2000 to 2999 gives 2, and 3000 or more gives 3. With maxScore 0, any
        // non-negative score gives 3.
        int _levelStar = 0;
        float max = currentLevelData.levelManager.maxScore;
        float totalscore = totalScore;
        float onStar = 1 / 3f;
        float twoStar = 2 / 3f;

        if (totalscore < max * onStar)
        {
            _levelStar = 0;
        }
        else if (totalscore >= max * onStar && totalscore < max * twoStar)
        {
            _levelStar = 1;
        }
        else if (totalscore >= max * twoStar && totalscore < max)
        {
            _levelStar = 2;
        }
        else if (totalscore >= max)
        {
            _levelStar = 3;
        }

        // The sound plays only when the rating changes to 2 or 3, not on every call.
        if (levelStar != _levelStar)
        {
            levelStar = _levelStar;

            if (levelStar == 2)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars1");
            }
            else if (levelStar == 3)
            {
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars1");
            }
        }
    }

    /// <summary>
    /// 显示揭晓回合数字和数字特效
    /// </summary>
    private bool showLeftStepAnimation = true;

    /// <summary>
    /// Does nothing unless a link was made this round or the target is complete. Moves left =
    /// levelMoves - roundIndex + modification, clamped at 0. For example, 20 - 16 + 0 = 4.
    /// </summary>
    public void ShowLessRound(int modification = 0)
    {
        if (!blockManager.hasLink && !targetComplete)
        {
            return;
        }

        int movesLeft = levelMoves - blockManager.roundIndex + modification;
        movesLeft = movesLeft > 0 ? movesLeft : 0;

        roundText.SetNum(movesLeft);
        if (!targetComplete)
        {
            // At five moves or fewer the heart animator speeds up as moves drop: 5→0.7, 4→0.775,
            // 3→0.85, 2→0.925, 1→1. At exactly 5 the texts switch to colorlist[0] and the
            // heartbeat sound plays.
            if (movesLeft <= 5)
            {
                Shadow _shadow1 = numbertext.GetComponent<Shadow>();
                Outline _out1 = numbertext.GetComponent<Outline>();
                Outline _out2 = numbtext1.GetComponent<Outline>();
                Shadow _shadow2 = numbtext1.GetComponent<Shadow>();

                Animator _animator = leaveStepHeartAnimator.GetComponent<Animator>();
                if (_animator != null)
                {
                    _animator.enabled = true;
                }

                if (movesLeft == 5)
                {
                    _animator.speed = 0.7f;

                    _shadow1.effectColor = colorlist[0];
                    _out1.effectColor = colorlist[0];

                    _shadow2.effectColor = colorlist[0];
                    _out2.effectColor = colorlist[0];

                    WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Numbe_Heartbeat");
                }
                if (movesLeft == 3)
                {
                    _animator.speed = 0.85f;
                }
                if (movesLeft == 4)
                {
                    _animator.speed = 0.775f;
                }
                if (movesLeft == 2)
                {
                    _animator.speed = 0.925f;
                }
                if (movesLeft == 1)
                {
                    _animator.speed = 1f;
                }
                if (dongci == 1)
                {
                    if (startReadyAnimation != null && showLeftStepAnimation == true && !isCopyLevel)
                    {
                        startReadyAnimation.LeaveFiveStepAnimation();
                    }

                    dongci++;
                }
                truess = true;
            }
            // The ten-step warning plays whenever the value shown equals 10, provided warnings are
            // still allowed and this is not a copy level.
            if (movesLeft == 10)
            {
                if (startReadyAnimation != null && showLeftStepAnimation == true && !isCopyLevel)
                {
                    startReadyAnimation.LeaveTenStepAnimation();
                }
            }
        }

        numbertext.text = movesLeft + string.Empty;
        numbtext1.text = movesLeft + string.Empty;
    }

    /// <summary>
    /// 达成目标
    /// </summary>
    public bool targetComplete;

    /// <summary>
    /// 改变剩余步数
    /// </summary>
    /// <param name="changeLevelMoves">步数变化</param>
    public void ChangeLeveMoves(int changeLevelMoves)
    {
        levelMoves += changeLevelMoves;
        ShowLessRound(1);
    }

    /// <summary>
    /// Sets the flag that RoundOver's win check reads. ForceEnd runs that check itself after 1.5
    /// seconds of scaled time if RoundOver has not done so.
    /// </summary>
    public void TargetComplete()
    {
        targetComplete = true;
        StartCoroutine(ForceEnd());
    }

    IEnumerator ForceEnd()
    {
        yield return new WaitForSeconds(1.5f);
        if (!hasCheckComplete)
        {
            CheckCpmplete();
        }
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    public void MissionFail()
    {
    }

    /// <summary>
    /// Turns off both input flags and shows the Loststart panel, which handles what happens after
    /// moves run out.
    /// </summary>
    public void MoveOver()
    {
        blockManager.PlayerEventEnable = false;
        losterstart.gameObject.SetActive(true);

        blockManager.PlayerEventEnable_UI = false;
    }

    public void InitTargetNotice()
    {
    }


    /// <summary>
    /// 创建胜利奖励
    /// </summary>
    public void CreateWinFlyReward()
    {
        int movesLeft = levelMoves - blockManager.roundIndex;
        enbaleTargets = new ArrayList();
        for (int i = 0; i < blockManager.blocks.Length; i++)
        {
            Block block = blockManager.blocks[i];
            if (block != null)
            {
                if (block.attachments == null || block.attachments.Count == 0)
                {
                    if (block.attachments == null || block.attachments.Count == 0)
                    {
                        if (block.blockData.ColorBlock())
                        {
                            enbaleTargets.Add(block);
                        }
                    }
                }
            }
        }

        WinFlyNum = Mathf.Min(enbaleTargets.Count, movesLeft);
        WinFlyNumMax = WinFlyNum;
        CreateFly();
    }

    public void WinFlyRewardOver()
    {
        battleMoster.LevelOver();
    }

    /// <summary>
    /// Launches one flight at a time. Each flight's callback, OneFlyOver, decrements the count and
    /// calls back here, so the chain ends when the count reaches zero and LevelOver runs.
    /// </summary>
    public void CreateFly()
    {
        roundText.SetNum(WinFlyNum);
        if (WinFlyNum <= 0)
        {
            WinFlyRewardOver();
            return;
        }
        // The upper bound of the integer Random.Range is exclusive, so any list index can be
        // picked. The chosen block is then removed so it is not picked again.
        Block block = enbaleTargets[UnityEngine.Random.Range(0, enbaleTargets.Count)] as Block;

        CreateFlyWithCallBack(block, OneFlyOver);
        enbaleTargets.Remove(block);
    }

    public void OneFlyOver()
    {
        WinFlyNum--;
        CreateFly();
    }

    public WinRoundFly CreateFlyWithCallBack(Block targetBlock, WinRoundFly.FlyDelegate delFly)
    {
        WinRoundFly fly = Instantiate(roundFlyPrefabs) as WinRoundFly;
        // The third value is WinFlyNumMax minus the leftover moves at the moment this flight is
        // created.
        fly.SetFlyInfo(targetBlock, WinFlyRootPos, WinFlyNumMax - (levelMoves - blockManager.roundIndex));
        fly.delFly = delFly;
        return fly;
    }

    /// <summary>
    /// 进行加分计算
    /// </summary>
    public void AddSocre(int _score, int _type = 0)
    {
        int scoreMultiplier = 1;
        if (targetComplete)
        {
            return;
        }
        scoreMultiplier = comboCount;

        if (_type == 1)
        {
            scoreMultiplier = 1;
        }
        //游戏总得分
        totalScore += _score * scoreMultiplier;
        CheckLevelStar();
        if (!isCopyLevel)
        {
            battlesencesaddress.ShowStarProgress((float) totalScore / currentLevelData.levelManager.maxScore,
                levelStar);
        }
        Fractionnumber.text = totalScore + string.Empty;
    }

    /// <summary>
    /// Unlike AddSocre, this applies no multiplier and is not blocked by targetComplete, so it can
    /// still add points during the win sequence.
    /// </summary>
    public void AddStepSocre(int _score)
    {
        //游戏总得分
        totalScore += _score;
        CheckLevelStar();
        if (!isCopyLevel)
        {
            battlesencesaddress.ShowStarProgress((float) totalScore / currentLevelData.levelManager.maxScore,
                levelStar);
        }
        Fractionnumber.text = totalScore + string.Empty;
    }

    private int comboCount;

    /// <summary>
    /// Maps the link count to a multiplier from 1 to 4 using the LinesDefine thresholds. Counts
    /// that match no band keep the default of 1.
    /// </summary>
    public void CaculateComboCount(int linkCount)
    {
        int newComboCount = 1;
        if (linkCount < LinesDefine.COMBO_LEVEL_1)
        {
            newComboCount = 1;
        }
        else if (linkCount >= LinesDefine.COMBO_LEVEL_1 && linkCount < LinesDefine.COMBO_LEVEL_2)
        {
            newComboCount = 2;
        }
        else if (linkCount >= LinesDefine.COMBO_LEVEL_2 && linkCount < LinesDefine.COMBO_LEVEL_3)
        {
            newComboCount = 3;
        }
        else if (linkCount >= LinesDefine.COMBO_COE_3)
        {
            newComboCount = 4;
        }
        comboCount = newComboCount;
    }

    /// <summary>
    /// Plain backing store for totalScore; the setter has no side effects, so callers must refresh
    /// the star rating and text themselves.
    /// </summary>
    private int _totalScore = 0;

    public int totalScore
    {
        get { return _totalScore; }
        set
        {
            _totalScore = value;
        }
    }

    public void StartPlayReadyGoAnimation()
    {
        // Started by name on startReadyAnimation, so the coroutine belongs to that component
        // rather than to this one.
        startReadyAnimation.StartCoroutine("PlayReadyGoAnimation");
    }


    /// <summary>
    /// 重设副本关卡
    /// </summary>
    public void RestartCopyLevelBattle()
    {
        CustomsDataList.GetInstance().ReadLevelData(currentLevelData.levelManager.levelID);
        ResumeGame();
        MainMap_Change.DestoryBattleScene();
        StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
    }

    private IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
    {

        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);

        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }

        GameObject scenePrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject battleScence = Instantiate(scenePrefab) as GameObject;
        MainMap_Change.GotoBattleScene(battleScence);
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false, false);

        // Once the new scene is in place, input is re-enabled on this instance's blockManager.
        blockManager.PlayerEventEnable = true;
        blockManager.PlayerEventEnable_UI = true;
    }

    public void RestartNextLevelBattle()
    {
        // Loads the data for the next level id, then builds the battle scene directly from
        // Resources without waiting, unlike the copy-level restart.
        WelroTro.Data.Customs.CustomsDataList.GetInstance().ReadLevelData(currentLevelData.levelManager.levelID + 1);
        ResumeGame();
        MainMap_Change.DestoryBattleScene();
        GameObject battleScence =
            Instantiate(Resources.Load("GameDialog/BattleScene")) as GameObject;
        MainMap_Change.GotoBattleScene(battleScence);
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false, false);
        blockManager.PlayerEventEnable = true;
        blockManager.PlayerEventEnable_UI = true;
    }

    public void ShowLosePreject()
    {
        StartCoroutine(ShowFailUI());
    }

    /// <summary>
    /// Shows a loading indicator while the fail bundle loads and sets the Loststart number to 10.
    /// The fail board is placed in the battle-over container at half the container's height, and an
    /// open Loststart panel is closed.
    /// </summary>
    public IEnumerator ShowFailUI()
    {
        NetLoading.GetInstance().ShowLoading();
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_BuyFive_No");
        losterstart.number = 10;

        AssetResources.instance.AddAssetName("common/BattleFail");
        AssetResources.instance.LoadAssetBundleByName("common/BattleFail");

        while (!AssetResources.instance.IsRequestDone("common/BattleFail"))
        {
            yield return 0;
        }

        GameObject failPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>("common/BattleFail", "common");
        Transform _loadTransform = failPrefab.transform;
        Transform _failTransform = Instantiate(_loadTransform) as Transform;
        _failTransform.parent = BlockManager.GetBlockManager().battleLogic.battleOverTransformContainer;
        _failTransform.localPosition = new Vector3(0,
            _failTransform.parent.transform.GetComponent<RectTransform>().rect.size.y * 0.5f, 0);
        _failTransform.localScale = Vector3.one;
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Music_Mission_Fail");
        if (losterstart.gameObject.active)
        {
            losterstart.Close();
        }

        NetLoading.GetInstance().EndLoading();
    }

    /// <summary>
    /// With the time scale at 0, scaled-time waits such as ForceEnd's 1.5 seconds stop. Only UI
    /// input is disabled here.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
        blockManager.PlayerEventEnable_UI = false;
    }

    /// <summary>
    /// Drops this battle's asset usage registrations (the temporary list, music, scene, win and
    /// fail bundles), then runs the asset cleanup, Resources.UnloadUnusedAssets and a full garbage
    /// collection, in that order.
    /// </summary>
    public void RemoveUseAssetName()
    {
        foreach (string path in AssetResources.instance.tempBattleAssetList)
        {
            AssetResources.instance.RemoveUseAsseteName(path);
        }

        AssetResources.instance.ClearBattleAssetList();

        AssetResources.instance.RemoveUseAsseteName(backroundMusicName);

        AssetResources.instance.RemoveUseAsseteName("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.RemoveUseAsseteName("fiveStar/FiveStar");
        AssetResources.instance.RemoveUseAsseteName("common/BattleScene");

        AssetResources.instance.RemoveUseAsseteName("common/Win");

        AssetResources.instance.RemoveUseAsseteName("common/BattleFail");

        AssetResources.instance.ClearAssetGc();

        Resources.UnloadUnusedAssets();

        Dictionary<string, BundleFile> bundleFilesCache = AssetResources.instance.bundleFiles;

        string bundleFileNames = "\n";
        foreach (KeyValuePair<string, BundleFile> pair in bundleFilesCache)
        {
            bundleFileNames = bundleFileNames + pair.Value.asset.name + "  ";
        }

        System.GC.Collect();
    }

    /// <summary>
    /// Reverses PauseGame: restores normal time and re-enables UI input.
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1;
        blockManager.PlayerEventEnable_UI = true;
    }
}
