using System.Collections;
using UnityEngine;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

/// <summary>
/// The stage entry dialog; it is told which level it shows and how the level was entered.
/// </summary>
public class NewCheckpointDialog : MonoBehaviour
{
    public LevelData levelData;
    public CustomsDataList.LEVEL_TYPE levelType;
    public UnityEngine.UI.Text levelNumberText;
    public UnityEngine.UI.Button startButton;

    /// <summary>
    /// Shows the level read last; whoever opens the dialog may tell it another.
    /// </summary>
    void Awake()
    {
        Checkpoint(CustomsDataList.GetInstance().levelData, CustomsDataList.GetInstance()._levelType);
        StartCoroutine(GetLevelRank());
    }

    /// <summary>
    /// The friends' rank of the level before it is played, which the win board compares with the
    /// rank after the win.
    /// </summary>
    IEnumerator GetLevelRank()
    {
        WWWForm form = new WWWForm();
        form.AddField("access_token", PlayerInfo.instance.playerData.channel);
        form.AddField("rank_key", 1);
        form.AddField("rank_group", levelData.levelManager.levelID);
        form.AddField("my_rank", 1);
        WWW getData = new WWW("http://m.game.weibo.cn/api/mgp/rank/show", form);
        yield return getData;
        JSONObject json = new JSONObject(getData.text);
        if (string.IsNullOrEmpty(getData.error) && json.HasField("my_rank"))
        {
            PlayerInfo.instance.playerData.myLevelRankeObject = json.GetField("my_rank");
            PlayerInfo.instance.playerData.levelRankList = json.GetField("ranks").list;
        }
    }

    /// <summary>
    /// The start button is the tutorial's target of the step that enters this level (EnterMapLevel1,
    /// EnterMapLevel4 …) while the dialog is open.
    /// </summary>
    void Start()
    {
        KeyManager.GetInstance().PushEscapeDelegate(Close);
        GuideDataManager.MainGuideStep step;
        if (System.Enum.TryParse("EnterMapLevel" + levelData.levelManager.levelID, out step))
        {
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, startButton.gameObject, GuideDataManager.GuideType.MainGuide, (int)step);
        }
    }

    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(Close);
        GuideDataManager.MainGuideStep step;
        if (System.Enum.TryParse("EnterMapLevel" + levelData.levelManager.levelID, out step))
        {
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, (int)step);
        }
    }

    /// <summary>
    /// The close button and the back key: the dialog goes and the map camera, off while it shows, is on again.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
        Big_Map_Main.big_Map_Main.sakuraCamera.gameObject.SetActive(true);
    }

    public void Checkpoint(LevelData data, CustomsDataList.LEVEL_TYPE type)
    {
        levelData = data;
        levelType = type;
        levelNumberText.text = data.levelManager.levelID.ToString();
        BattlePreDataManager.Instance.GetBattlePreList().Clear();
    }

    /// <summary>
    /// Enters the level when the player has the energy (or infinite energy) for it; the energy is
    /// spent unless infinite energy is active. Else the energy board opens.
    /// </summary>
    public void StartGame()
    {
        PlayerData player = PlayerInfo.instance.playerData;
        int cost = levelData.levelManager.levelCostEnergy;
        if (player.infiniteEneryLeftTime <= 0 && player.playerRemainEnergy < cost)
        {
            StartCoroutine(LoadAsset("common/EnergyBoard"));
            return;
        }
        if (player.infiniteEneryLeftTime <= 0)
        {
            player.addPlayerRemainEnergy(-cost, false, 1);
        }
        PlayerInfo.instance.Synchronous();
        NetLoading.GetInstance().ShowGameLoading();
        StartCoroutine(LoadAsset("common/BattleScene"));
    }

    IEnumerator LoadAsset(string assetName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject copy = Instantiate(AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, assetName)) as GameObject;
        if (assetName != "common/BattleScene")
        {
            copy.transform.SetParent(transform.parent, false);
            yield break;
        }
        MainMap_Change.GotoBattleScene(copy);
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(false, false);
        Destroy(gameObject);
    }
}
