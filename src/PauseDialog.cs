/*
 * Runs the in-battle pause menu. Start registers XXX as the escape-key handler, loads the current
 * level's data to title the dialog, finds the BattleLogic on the DownScene object and copies the
 * saved audio switches and volumes into the controls. OnDestroy removes the same handler, so the
 * push and the pop stay paired. RestartGame and BackMap both log the attempt with status 2, grant
 * the rewards earned in the battle and resume the battle before tearing its scene down. A restart
 * then reloads the battle prefab from an asset bundle, or opens the energy board when energy is
 * short, and XXX resumes play and closes the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;


public class PauseDialog : MonoBehaviour {
   
    public GameObject EnergyBoard;      //体力界面
    public Text name;               //关卡名称
    public Text expend;             //消耗的体力
    public UISwitch bgm;
    public UISwitch musicEffect;
    public Text goOnText;
    public Text againText;
    public Text backText;
    public UnityEngine.UI.Button Fatherbutton;

    public Slider MusicSlider;
    public Slider EffectSlider;

    /// <summary>
    /// levelData comes from CustomsDataList in Start, and lmData is its level manager, which
    /// supplies the ID for the title and the levelCostEnergy that RestartGame checks.
    /// </summary>
    private LevelData levelData;
    private LevelManagerData lmData;
   
	// Use this for initialization
	void Start () {
        // Registered here and popped in OnDestroy with the same method, so pressing escape while
        // the dialog is open acts like the continue button.
        KeyManager.GetInstance().PushEscapeDelegate(XXX);
        levelData = CustomsDataList.GetInstance().levelData;
        
        lmData = levelData.levelManager;

        // IDs above 1000 are shown offset by 1000: ID 1005 gives 第5关, while ID 12 gives 第12关.
        if (lmData.levelID > 1000)
        {
            name.text = "第" + (lmData.levelID - 1000) + "关";
        }
        else
        {
            name.text = "第" + lmData.levelID + "关";
        }

        // Found by object name, so a DownScene object carrying BattleLogic must exist when the
        // dialog starts, because every button handler here dereferences battleLogic.
        battleLogic = GameObject.Find("DownScene").GetComponent<BattleLogic>();

        // The switches and sliders start from the saved player settings, and the slider callbacks
        // below write changes back.
        bgm.IsOn = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusic;
        musicEffect.IsOn = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSound;
        MusicSlider.value = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusicValue;
        EffectSlider.value = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSoundValue;
	}

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(XXX);
    }

    /// <summary>
    /// Stores the slider value in player data only; nothing in this method applies it to the audio
    /// source.
    /// </summary>
    public void MusicValueChange()
    {
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMusicValue = MusicSlider.value;
    }

    public void EffectValueChange()
    {
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerSoundValue = EffectSlider.value;
    }

	// Update is called once per frame
	void Update () {

	}
    /// <summary>
    /// Hidden from the inspector and filled in Start from the scene instead of from a serialized
    /// reference.
    /// </summary>
    [HideInInspector]
    public BattleLogic battleLogic;

    /// <summary>
    /// “重新开始”按钮回调
    /// </summary>
    public void RestartGame()
    {
        // A restart goes ahead when infinite energy time remains or when remaining energy covers
        // the level cost. With cost 5 and no infinite time, remaining 5 passes and drops to 0,
        // while remaining 4 opens the energy board instead.
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.infiniteEneryLeftTime > 0 ||
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerRemainEnergy >= lmData.levelCostEnergy)            //重新开始要消耗体力，或者无限体力
        {
        // Leaving the battle still records the attempt with status 2 and grants the rewards earned
        // so far, once the restart goes ahead.
        LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore, battleLogic.levelStar, 2,
            battleLogic.currentLevelData.levelManager.levelCostEnergy,
            battleLogic.battleRewardDiamonds, battleLogic.battleRewardGerms, battleLogic.battleRewardVirus,battleLogic.dateTime);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGolds(battleLogic.battleRewardDiamonds);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGerms(battleLogic.battleRewardGerms);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerVirus(battleLogic.battleRewardVirus);

            // Reloads data for the same level ID so that CustomsDataList holds that level again
            // for the new battle scene.
            CustomsDataList.GetInstance().ReadLevelData(battleLogic.currentLevelData.levelManager.levelID);

            battleLogic.ResumeGame();
            // Energy is only deducted once a restart is certain, and not while infinite energy is
            // active; the energy-board branch charges nothing.
            if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.infiniteEneryLeftTime <= 0)
            {
                WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerRemainEnergy(-lmData.levelCostEnergy, false, 1);
            }
            WelrotroLog.Debug("重新开始按钮");

            // The current battle scene is destroyed before the bundle load starts, and the new
            // scene is built by the coroutine once the request completes.
            MainMap_Change.DestoryBattleScene();
            StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
        }
        else
        {
            //弹出体力不足框
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadResutBoardAsset("common/EnergyBoard", "EnergyBoard"));
        }

        // Runs in both branches, so player data is synchronized even when only the energy board
        // opens.
        WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous();
        TalkDataManager.getInstance().EventWithLevel("ClickPauseRestartGame");
    }

    /// <summary>
    /// Polls the bundle request once per frame, then places the board under this dialog's parent
    /// with local position zero and unit scale, and ends the loading indicator that RestartGame
    /// showed.
    /// </summary>
    IEnumerator LoadResutBoardAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject boardPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject board = Instantiate(boardPrefab, this.transform.localPosition, Quaternion.identity) as GameObject;

        board.transform.parent = this.transform.parent;
        board.transform.localPosition = Vector3.zero;
        board.transform.localScale = Vector3.one;
        NetLoading.GetInstance().EndLoading();
    }
    /// <summary>
    /// After the bundle loads, it instantiates the battle prefab, hands it to MainMap_Change and
    /// reports the abandoned attempt to TDGAMission as failed with the reason 重新开始.
    /// </summary>
    IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject scenePrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject battleScene = Instantiate(scenePrefab) as GameObject;
        MainMap_Change.GotoBattleScene(battleScene);
        TDGAMission.OnFailed(battleLogic.currentLevelData.levelManager.levelID.ToString(), "重新开始");
    }

    /// <summary>
    /// Returning to the map records the attempt and grants rewards exactly as RestartGame does, but
    /// it charges no energy and loads no new battle.
    /// </summary>
    public void BackMap()
    {
        LevelRecordDataList.GetInstance().AddLevelRecordData(battleLogic.currentLevelData.levelManager.levelID, battleLogic.totalScore, battleLogic.levelStar, 2, 
            battleLogic.currentLevelData.levelManager.levelCostEnergy, battleLogic.battleRewardDiamonds, battleLogic.battleRewardGerms, battleLogic.battleRewardVirus, battleLogic.dateTime);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGolds(battleLogic.battleRewardDiamonds);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerGerms(battleLogic.battleRewardGerms);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.addPlayerVirus(battleLogic.battleRewardVirus);

        battleLogic.ResumeGame();
        WelrotroLog.Debug("返回地图按钮");

        MainMap_Change.changeInstance.Map1();
        MainMap_Change.changeInstance.playerInfo.VisibleInfoShow();
        // For copy levels the game loading screen is shown before the battle scene is torn down,
        // and the copy level panel is reopened afterwards.
        if (battleLogic.isCopyLevel)
            NetLoading.GetInstance().ShowGameLoading();

        MainMap_Change.DestoryBattleScene();
        battleLogic.RemoveUseAssetName();
        TDGAMission.OnFailed(battleLogic.currentLevelData.levelManager.levelID.ToString(), "退出关卡");
        WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous();

        if (battleLogic.isCopyLevel)
        {
            CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true, false);
        }

        LinesDefine.GameState = 0;

        TalkDataManager.getInstance().EventWithLevel("ClickPauseExitGame");
    }

    /// <summary>
    /// Passes the switch state straight to the audio source; the music slider value is not applied
    /// here.
    /// </summary>
    public void Bgm()
    {
        WelroTro.WelrotroAudioSource.GetInstance().DynamicMusic(bgm.IsOn);
        WelrotroLog.Debug("背景音乐按钮");
    }

    /// <summary>
    /// Maps the switch to full or zero effect volume; the EffectSlider value is not used here.
    /// </summary>
    public void AudioEffect()
    {
        if (musicEffect.IsOn)
        {
            WelroTro.WelrotroAudioSource.GetInstance().DynamicSound(1.0f);
        }
        else
        {
            WelroTro.WelrotroAudioSource.GetInstance().DynamicSound(0.0f);
        }
        WelrotroLog.Debug("音效按钮");
    }


    /// <summary>
    /// 继续
    /// </summary>
    public void XXX()
    {
        // Serves as both the continue button and the escape handler: it re-enables the parent
        // button, resumes the battle and destroys the dialog's parent object, which also runs
        // OnDestroy and pops this handler.
        Fatherbutton.enabled = true;
        battleLogic.ResumeGame();
        Destroy(transform.parent.gameObject);

        TalkDataManager.getInstance().EventWithLevel("ClickPauseGoOnGame");
    }
}
