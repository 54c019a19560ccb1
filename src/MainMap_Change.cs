using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Root of the main map: switches between the map, the stage dialog and the battle scene.
/// </summary>
public class MainMap_Change : MonoBehaviour
{
    public static MainMap_Change changeInstance;
    private static GameObject battleScene;

    public GameObject Sences3D;
    public Camera sakuraCamera;
    public PlayerInfoUI playerInfo;
    public bool bigmapminyesorno;
    public ReadTag backPackTag;
    public ReadTag activityTag;
    public ReadTag mailTag;

    void Awake()
    {
        changeInstance = this;
        LinesGameHttpByPhp.GetInstance().PackageCheckCallBack += backPackTag.IsActivation;
        LinesGameHttpByPhp.GetInstance().ActivityCheckCallBack += activityTag.IsActivation;
        LinesGameHttpByPhp.GetInstance().MailCheckCallBack += mailTag.IsActivation;
    }

    void OnDestroy()
    {
        LinesGameHttpByPhp.GetInstance().PackageCheckCallBack -= backPackTag.IsActivation;
        LinesGameHttpByPhp.GetInstance().ActivityCheckCallBack -= activityTag.IsActivation;
        LinesGameHttpByPhp.GetInstance().MailCheckCallBack -= mailTag.IsActivation;
    }

    public static void GotoBattleScene(GameObject scene)
    {
        battleScene = scene;
        changeInstance.SetMapHide();
    }

    public static void DestoryBattleScene()
    {
        if (battleScene != null)
        {
            Destroy(battleScene);
            battleScene = null;
        }
    }

    public void AttackPrepare(int number)
    {
        Big_Map_Main.big_Map_Main.AttackPrepare(number);
    }

    public void LoadNewCheckpointDialogPrefabs(string assetName, string prefabName, Transform parent, Big_Map_Main bigMapMain)
    {
        StartCoroutine(LoadNewCheckpointDialog(assetName, prefabName, parent));
    }

    IEnumerator LoadNewCheckpointDialog(string assetName, string prefabName, Transform parent)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject prefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject dialog = Instantiate(prefab) as GameObject;
        dialog.transform.SetParent(parent);
        dialog.transform.localPosition = Vector3.zero;
        dialog.transform.localScale = Vector3.one;
    }

    public void Map1()
    {
        SetMapShow();
        Big_Map_Main.big_Map_Main.sakuraCamera.gameObject.SetActive(true);
    }

    public void SetMapHide()
    {
        Sences3D.SetActive(false);
    }

    public void SetMapShow()
    {
        Sences3D.SetActive(true);
    }

    /// <summary>
    /// The copy battles' map, once they are open (max open level 35).
    /// </summary>
    public void GotoCopyBattle()
    {
        if (!CopyBattleManager.GetInstance().IsOpenCopyBattle())
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(CopyBattleManager.CopyBattleOpenLevel + "关开启", "PlayerInfoUICanvas");
            return;
        }
        CopyBattleManager.GetInstance().EnterCopyLevel();
    }

    /// <summary>
    /// The settings panel, from the map box's setting button; a panel over the map sets
    /// bigmapminyesorno, and clears it when it closes.
    /// </summary>
    public void OpenSetting()
    {
        OpenMapPanel("GameDialog/Setting");
    }

    /// <summary>
    /// The player's characters, from the map box's character button.
    /// </summary>
    public void OpenCharacterList()
    {
        OpenMapPanel("GameDialog/CharacterListPanel");
    }

    void OpenMapPanel(string path)
    {
        GameObject panel = Instantiate(Resources.Load(path)) as GameObject;
        panel.transform.SetParent(playerInfo.transform, false);
        bigmapminyesorno = true;
    }

    /// <summary>
    /// The mail panel over the map (the map's mail button); the panel clears bigmapminyesorno when it closes.
    /// </summary>
    public void OpenMailPanel()
    {
        bigmapminyesorno = true;
        MailPanel.OpenMailPanel(MailPanel.MailType.Type_System);
    }

    /// <summary>
    /// Back to the map from a screen that hid it (BigScene's button).
    /// </summary>
    public void Tomap()
    {
        Map1();
    }

    /// <summary>
    /// The goods of the activity centre only (its package mode).
    /// </summary>
    public void GotoBackPack()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowGift, 0);
        OpenActivity(true);
    }

    public void GotoActivity()
    {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowActivity, 0);
        OpenActivity(false);
    }

    void OpenActivity(bool onlyPackage)
    {
        GameObject window = Instantiate(Resources.Load("Prefabs/Activity/ActivityCenter")) as GameObject;
        window.transform.SetParent(GameObject.Find("CanvasMainMap").transform, false);
        window.GetComponentInChildren<ActivityGroup>().IsOnlyPackage = onlyPackage;
    }

    /// <summary>
    /// After the last level (140): no more levels yet.
    /// </summary>
    public void MapTips()
    {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("更多关卡，敬请期待", "PlayerInfoUICanvas");
    }
}
