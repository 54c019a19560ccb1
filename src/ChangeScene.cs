/*
 * Switches between numbered big-map scenes and keeps the map screen's buttons, labels and friend
 * heads in step with the map that is loaded. BigScene starts the server requests and refreshes
 * friend heads when the friend list arrives. ChangeScene keeps the first instance in a static
 * field; a later copy destroys its own listed objects instead. A change runs ChangeToNewScene,
 * StartChange, UnLoadNowMapData, the LoadingMapScene coroutine, ToNextScene and then LoadMapOver,
 * which commits nowSceneIndex. While nextSceneIndex differs from nowSceneIndex a change is in
 * progress, and other code reaches the map through the static helpers.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using UnityEngine;
using UnityEngine.UI;

public class BigScene : MonoBehaviour
{
    public MainMap_Change mainmap;
    /// <summary>
    /// Set in Awake and reset to null in OnDestroy.
    /// </summary>
    public static BigScene instance = null;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        // No callback is passed here; only the friend list request reports back, through
        // FriendListCome.
        LinesGameHttpByPhp.GetInstance().CheckServelMessage(null);
        LinesGameHttpByPhp.GetInstance().GetFriendListByPHP(FriendListCome);
    }

    /// <summary>
    /// The friends' heads on a loaded map follow the friend rank list when it arrives.
    /// </summary>
    void FriendListCome(bool isSuccess)
    {
        // Skips the refresh on failure or when no map is loaded, because GetMainMapCell returns
        // null when ChangeScene has no instance or no map transform.
        if (isSuccess && ChangeScene.GetMainMapCell() != null)
        {
            HeadInfoManager.Instance.CompareFriend();
            HeadInfoManager.Instance.UpdateHeadInfo(LevelRecordDataList.GetInstance().GetMaxOpenLevel());
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickButton()
    {
        mainmap.Tomap();
    }

    public void BackPack()
    {
        mainmap.GotoBackPack();
    }
}

public class ChangeScene : MonoBehaviour {

    /// <summary>
    /// The first instance registers these with DontDestroyManager; any later instance destroys its
    /// own copies in Awake.
    /// </summary>
    public GameObject[] UnDestoryGameObjects;
    public Text outText1;
    public Text outText2;
    public GameObject leftButton;
    public GameObject rightButton;
    public Transform mapTransformParent;
    public Transform RootMapTransfrom;
    string PathURL = string.Empty;

    public TestMapMove mapMove;
    public GameObject touchCut;
    public Big_Map_Main bigMapMain;

    AssetBundle lightingMapAB;
    ResourceRequest mapRequest;
    AssetBundleRequest mapABRequest;
    /// <summary>
    /// Bundle of the current map scene, kept so ClearMainMap can unload it on the next change.
    /// </summary>
    AssetBundle mapTransAB;
    /// <summary>
    /// Root of the object tagged MainMap in the loaded scene; null while no map is loaded.
    /// </summary>
    Transform mapTransfrom;

    public static ChangeScene changeSceneInstance;

    /// <summary>
    /// Both start at -1, meaning no map yet, so the first ChangeToNewScene passes the in-progress
    /// check.
    /// </summary>
    static int nowSceneIndex = -1;
    static int nextSceneIndex = -1;

    /// <summary>
    /// Dropping the static reference lets the next ChangeScene Awake act as the first instance and
    /// load a map again.
    /// </summary>
    public static void ClearChangeScnene() {
        nowSceneIndex = -1;
        nextSceneIndex = -1;
        if(changeSceneInstance != null) {
            changeSceneInstance = null;
        }
    }

    public void Awake() {
        if (changeSceneInstance != null) {
            for (int i = 0; i < UnDestoryGameObjects.Length; i++) {
                GameObject.Destroy(UnDestoryGameObjects[i]);
            }
        } else {
            changeSceneInstance = this;
            for (int i = 0; i < UnDestoryGameObjects.Length; i++) {
                DontDestroyManager.AddDontDestroy(UnDestoryGameObjects[i]);
            }
            // Picks the map from the highest open level at 60 levels per map: (61-1)/60 = 1 and
            // (125-1)/60 = 2. A level of 0 also gives map 0, because C# integer division truncates
            // -1/60 to 0.
            ChangeToNewScene((LevelRecordDataList.GetInstance().GetMaxOpenLevel()-1)/60);
        }
    }

    // Update is called once per frame
    void Update () {
	}

    public static void TryToAfterScene() {
        if (changeSceneInstance != null) {
            changeSceneInstance.ToAfterScene();
        }
    }

    public static int GetNowSceneIndex() {
        return nowSceneIndex;
    }

    //*************************   开始转场   ***************************

    public void ToAfterScene() {
        // The last map has index BIG_MAP_NUMBER - 1, so there is nothing after it.
        if (nowSceneIndex >= LinesDefine.BIG_MAP_NUMBER - 1) {
            return;
        }
        ChangeToNewScene(nowSceneIndex + 1);
    }

    public void ToBeforeScene() {
        if (nowSceneIndex <= 0) {
            return;
        }
        ChangeToNewScene(nowSceneIndex - 1);
    }

    public void ChangeToNewScene(int nextIndex) {
        if (nowSceneIndex == nextIndex) {
            return;
        }
        // The indexes differ only while a change runs, so requests made during a change are
        // dropped, not queued.
        if (nowSceneIndex != nextSceneIndex) {
            return;
        }
        // Out-of-range indexes are ignored without changing any state.
        if(nextIndex < 0) {
            return;
        }
        if(nextIndex > (LinesDefine.BIG_MAP_NUMBER - 1)) {
            return;
        }
        Debuger.Log("ChangeToNewScene 111");
        nextSceneIndex = nextIndex;
        StartChange();
        Debuger.Log("ChangeToNewScene 222");
    }

    void StartChange() {
        Debuger.Log("ChangeScene StartChange 1");
        // When offline, any map other than 0 must already be downloaded. Otherwise the request is
        // cancelled by setting nextSceneIndex back, which lets ChangeToNewScene accept requests
        // again.
        if (!LinesDefine.IsConnnet) {
            if (nextSceneIndex != 0) {
                string _scenceName = "mapScence/MapScene_" + nextSceneIndex;
                bool isDone = AssetResources.instance.IsDownloaded(_scenceName);
                if (!isDone) {
                    nextSceneIndex = nowSceneIndex;
                    return;
                }
            }
        }
        NetLoading.GetInstance().ShowGameLoading();
        // The touch blocker stays on until LoadMapOver turns it off.
        touchCut.SetActive(true);
        UnLoadNowMapData();
        Debuger.Log("StartChange 2");
    }

    void UnLoadNowMapData() {
        Debuger.Log("ChangeScene UnLoadNowMapData 1");
        ClearLightingMapData();
        ClearMainMap();
        // Clears the old map's lightmaps before the next scene loads.
        LightmapSettings.lightmaps = null;
        UnLoadNowMapDataOver();
        Debuger.Log("ChangeScene UnLoadNowMapData 2");
    }

    void UnLoadNowMapDataOver() {
        Debuger.Log("ChangeScene UnLoadNowMapDataOver 1");
        StartCoroutine(LoadingMapScene());
        Debuger.Log("ChangeScene UnLoadNowMapDataOver 2");
    }

    IEnumerator LoadingMapScene() {
        yield return new WaitForSeconds(0.5F);
        Debuger.Log("ChangeScene LoadingMapScene 1");
        string _scenceName = "mapScence/MapScene_" + nextSceneIndex;
        // For map 0 with the ChuJi view version, the plain MapScene_0 bundle is loaded with no
        // InitLoadSet and no error check, and it is not kept in mapTransAB. Other view versions
        // add viewVersonAddString to the bundle name, but the scene loaded is still named
        // MapScene_0.
        if (nextSceneIndex == 0) {
            if (ViewVersonManager.instance.viewVersonType == E_ViewVersonType.ChuJi) {
                _scenceName = "mapScence/MapScene_0";
                AssetResources.instance.LoadAssetBundleByName(_scenceName);
                while (!AssetResources.instance.IsRequestDone(_scenceName)) {
                    yield return 0;
                }
                yield return Application.LoadLevelAsync("MapScene_0");
                ToNextScene(true);
                yield break;
            } else {
                _scenceName = "mapScence/MapScene_" + nextSceneIndex + ViewVersonManager.viewVersonAddString;
            }
        }
        Debuger.Log("ChangeScene LoadingMapScene 2");
        AssetResources.instance.InitLoadSet();
        AssetResources.instance.LoadAssetBundleByName(_scenceName);
        // Polls once per frame until the bundle request finishes.
        while (!AssetResources.instance.IsRequestDone(_scenceName)) {
            yield return 0;
        }
        // On a download error nextSceneIndex is set back to nowSceneIndex, so LoadMapOver commits
        // the old index again. The old map object was already destroyed by ClearMainMap, so no map
        // is found.
        if (AssetResources.instance.IsRequestError(_scenceName)) {
            Debug.LogError("ChangeScene 地图下载失败");
            nextSceneIndex = nowSceneIndex;
            ToNextScene(true);
            yield break;
        }
        mapTransAB = AssetResources.instance.GetAssetBundle(_scenceName);
        // The scene name has no view-version suffix even when the bundle name has one.
        yield return Application.LoadLevelAsync("MapScene_" + nextSceneIndex);
        Debuger.Log("ChangeScene LoadingMapScene 4");
        ToNextScene(true);
    }

    void ToNextScene(bool WillInMap) {
        Debuger.Log("ChangeScene ToNextScene 1");
        // After a failed download no object is tagged MainMap, and no map is set.
        GameObject mainMap = GameObject.FindGameObjectWithTag("MainMap");
        mapTransfrom = mainMap != null ? mainMap.transform : null;
        Debuger.Log("ChangeScene ToNextScene 2");
        LoadMapOver(WillInMap);
    }

    void LoadMapOver(bool WillInMap) {
        Debuger.Log("ChangeScene LoadMapOver 1");
        // A found map gets bigMapMain, checks its lock state and gives its camera to mapMove for
        // dragging.
        if (mapTransfrom != null) {
            MainMapCell mainMapCell = mapTransfrom.GetComponent<MainMapCell>();
            mainMapCell.bigMapMain = bigMapMain;
            mainMapCell.CheckMapLockStatas();
            mapMove.moveTrans = mainMapCell.moveCamera.transform;
        }
        // Committing the index ends the change, so ChangeToNewScene accepts requests again.
        nowSceneIndex = nextSceneIndex;
        NetLoading.GetInstance().EndGameLoading();
        touchCut.SetActive(false);
        SetButtonAndLabel();
        // Resets touch and scroll state so a drag on the previous map does not carry over.
        mapMove.ClearSavePos(0);
        mapMove.touchIn = false;
        mapMove.OnScroll = false;
        mapMove.OnScrollMax = false;
        mapMove.On_Off = false;
        // Friend heads are placed only when a map was found.
        if (mapTransfrom != null) {
            HeadInfoManager.Instance.SetMapHead();
            int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
            HeadInfoManager.Instance.UpdateHeadInfo(maxLevel);
        }
        Debuger.Log("ChangeScene LoadMapOver 2");
        if (WillInMap) {
            LoadingMapOverAndShowMap();
        }
    }

    /// <summary>
    /// 预加载
    /// </summary>
    public void LoadingMapOverAndShowMap() {
        AssetResources.instance.AutoPreLoadAssets();
    }
	
    void SetButtonAndLabel() {
        leftButton.SetActive(true);
        rightButton.SetActive(true);
        // The left button is hidden on the first map and the right button on the last.
        if (nowSceneIndex == 0) {
            leftButton.SetActive(false);
        }
        if (nowSceneIndex == (LinesDefine.BIG_MAP_NUMBER-1)) {
            rightButton.SetActive(false);
        }
        // The name key adds the view-version suffix; the description key does not.
        outText2.text = WelrotroConfig.instance().getConfigValue("MainMapDesc_" + nowSceneIndex);
        outText1.text = WelrotroConfig.instance().getConfigValue("MainMapName_" + nowSceneIndex + ViewVersonManager.viewVersonAddString);

        if (mapTransfrom != null) {
            MainMapCell mainMapCell = mapTransfrom.GetComponent<MainMapCell>();
            if (mainMapCell != null) {
                int maxLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
                // The right button also stays hidden until this map's last level is open. With
                // mapRootIndex 60 and 60 buttons, the test is maxLevel < 120, so the button shows
                // from 120 upward.
                if (maxLevel < (mainMapCell.mapRootIndex + mainMapCell.mapButtonNormal.Length)) {
                    rightButton.SetActive(false);
                }
            }
        }
    }

    //*************************   清理资源   ***************************

    public void ClearLightingMapData() {
        if(lightingMapAB != null) {
            // Unload(true) also destroys the assets loaded from this bundle.
            lightingMapAB.Unload(true);
            lightingMapAB = null;
        }
    }

    public void ClearMainMap() {
        AssetResources.instance.ClearMapAssetBundle();
        if (mapTransAB != null) {
            // Unload(false) frees the bundle but leaves the objects loaded from it in place.
            mapTransAB.Unload(false);
            mapTransAB = null;
        }
        if(mapTransfrom == null) {
            return;
        }
        GameObject.Destroy(mapTransfrom.gameObject);
        mapTransfrom = null;
    }

    //*************************   方法链接   ***************************

    public static void TurnOffTouch() {
        // Turns touch off by activating the blocker object, and it is a no-op without an instance.
        if (changeSceneInstance != null) {
            changeSceneInstance.touchCut.SetActive(true);
        }
    }

    public static void TurnOnTouch() {
        if (changeSceneInstance != null) {
            changeSceneInstance.touchCut.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null when there is no instance or no loaded map.
    /// </summary>
    public static MainMapCell GetMainMapCell() {
        if (changeSceneInstance != null) {
            if (changeSceneInstance.mapTransfrom != null) {
                return changeSceneInstance.mapTransfrom.GetComponent<MainMapCell>();
            }
        }
        return null;
    }

    public static TestMapMove GetMapMove() {
        if(changeSceneInstance != null) {
            if(changeSceneInstance.mapMove != null) {
                return changeSceneInstance.mapMove;
            }
        }
        return null;
    }

    /// <summary>
    /// Call this only while a map is loaded, since mapTransfrom is dereferenced directly. A level
    /// inside the map's range updates one button: with mapRootIndex 60 and 60 buttons, levels 60 to
    /// 119 are covered and level 75 sets button 15. The max-level status is rechecked in every
    /// case.
    /// </summary>
    public static void ChangeLevelData(int level) {
        if (changeSceneInstance != null) {
            MainMapCell mainMapCell = changeSceneInstance.mapTransfrom.GetComponent<MainMapCell>();
            if ((level >= mainMapCell.mapRootIndex) && (level < (mainMapCell.mapRootIndex + mainMapCell.mapButtonNormal.Length))) {
                mainMapCell.SetButtonStatus(level - mainMapCell.mapRootIndex);
            }
            mainMapCell.CheckMaxLevelStatus();
        }
    }

    public static void RefreshLevelData() {
        if (changeSceneInstance != null) {
            MainMapCell mainMapCell = changeSceneInstance.mapTransfrom.GetComponent<MainMapCell>();
            mainMapCell.RefreshButtonStatus();
        }
    }

    /// <summary>
    /// Call this only while a map is loaded. It hides the map root, and ShowMainMap turns it back
    /// on.
    /// </summary>
    public static void HiddenMainMap() {
        if (changeSceneInstance != null) {
            changeSceneInstance.mapTransfrom.gameObject.SetActive(false);
        }
    }

    public static void ShowMainMap() {
        if (changeSceneInstance != null) {
            changeSceneInstance.mapTransfrom.gameObject.SetActive(true);
        }
    }
}
