/*
 * Turns presses on the big map into actions. Every frame while no checkpoint dialog is open, a ray
 * is cast from the main camera at the pointer, and the hit object's name or tag sets pending flags
 * and stores a number in buttonNumber. When the mouse button and all touches are released, each
 * set flag runs its handler and is cleared, but only while entering is enabled and no UI element
 * is selected. A level tile opens the pre-battle dialog through ClickMapButton,
 * StatBattleAfterClick, AttackPrepare and CreateAttackPrepare. A head icon opens character info,
 * and a box loads its board asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using WelroTro;
using System;
using UnityEngine.EventSystems;
/// <summary>
/// 大地图主类
/// </summary>

public class Big_Map_Main : MonoBehaviour
{
    public Camera sakuraCamera; //主地图摄像机
    public MapRoller mapRoller; //地图滚动类
    private int now;
    private float x;
    public Canvas CheckpointDialogCanvas;
    public EventSystem eventsystem;
    private float angle;
    private int customsID;
    private int mapID;
    private GameObject CheckpointDialogPrefabs;
    public LevelManagerData levelManager;
    [HideInInspector]
    public GameObject buttonDown;
    private int hitGameObject;
    /// <summary>
    /// Shared by every handler, and its meaning depends on which flag set it: a level number, an
    /// icon ancestor's name parsed as a number, or the digits after "BX".
    /// </summary>
    private int buttonNumber;
    private bool isButtouOnClick;
    /// <summary>
    /// Set once a press is seen while the map accepts input, so the release branch runs once per
    /// gesture.
    /// </summary>
    private bool touchIn;
    private bool isClickIcon;
    private bool isClickMapElement;
    private bool isClickMapBox;

    /// <summary>
    /// Static, so it outlives this component. While it is true, Update ignores both presses and
    /// releases.
    /// </summary>
    static public bool hasNewCheckpointDialog = false;//对话框是否出现
    /// <summary>
    /// Gates all four release handlers at once.
    /// </summary>
    public bool enableEnterGame = true;
    public static Big_Map_Main big_Map_Main;

    // Use this for initialization
    void Awake()
    {
        // Other classes reach the map through this static field, and the last instance to wake
        // wins.
        big_Map_Main = this;

        // Cached so that a release can be ignored while a UI element is selected.
        eventsystem = EventSystem.current;
    }
    void Start()
    {
        // 设置玩家摄像机
        this.sakuraCamera.active = true;
        // Reset here because the static value may still be true from an earlier scene.
        hasNewCheckpointDialog = false;

    }

    // Update is called once per frame
    void Update()
    {

        if (hasNewCheckpointDialog == false)
        {
            ButtouOnClick();
        }

    }

    /// <summary>
    /// 按钮被按下
    /// </summary>
    private void ButtouOnClick()
    {
        // Runs on every frame the pointer is held, so the flags and buttonNumber reflect the
        // latest frame of the press.
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            //不通过当前关卡大地图是否在加载界面，就屏蔽。
            if (ChangeScene.GetMapMove().On_Off)
            {
                // ScreenPointToRay needs a main camera; without one the whole frame is skipped.
                if (Camera.main == null)
                    return;
                Ray ray;
                if (Input.touchCount == 1)
                {

                    // Extrapolates one frame ahead: a position of (100,200) with a delta of (5,-3)
                    // aims the ray through (105,197).
                    Vector2 pos = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                    Vector3 screenPosition = new Vector3(pos.x, pos.y, 0);
                    ray = Camera.main.ScreenPointToRay(screenPosition);
                }
                else
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                }

                RaycastHit hit;
                // Set before the raycast, so a release is handled even when nothing was hit.
                this.touchIn = true;
                if (Physics.Raycast(ray, out hit))
                {
                    // The name checks are exclusive of each other, but the tag check below runs
                    // independently, so one hit can set an icon flag and also touch the
                    // level-click state.
                    if (hit.collider.gameObject.name.StartsWith("HeadBoardIcon"))
                    {
                        //in click ,reject other click event
                        if (HeadInfoManager.Instance.isClickHead)
                        {
                            // While a head click is in progress, the frame returns early and
                            // leaves all existing flags untouched.
                            return;
                        }
                        else
                        {
                            // The head number comes from the icon's grandparent name; int.Parse
                            // throws if that name is not numeric.
                            this.buttonNumber = int.Parse(hit.collider.gameObject.transform.parent.parent.name);
                            this.isClickIcon = true;
                        }
                    }
                    else if (hit.collider.gameObject.name.StartsWith("MapElementGuideBackSprite"))
                    {
                        //in click ,reject other click event
                        if (HeadInfoManager.Instance.isClickHead)
                        {
                            return;
                        }
                        else
                        {               
                            // Same as for head icons, but the number is three levels up.
                            this.buttonNumber = int.Parse(hit.collider.gameObject.transform.parent.parent.parent.name);
                            this.isClickMapElement = true;
                        }

                    }
                    //点到宝箱
                    else if (hit.collider.gameObject.name.StartsWith("BX") && hit.collider.gameObject.name.Length > 2)
                    {
                        // "BX7" gives Substring(2, 1) = "7", so the number is 7. The length check
                        // guarantees there is a suffix, and a non-numeric suffix throws.
                        this.buttonNumber = int.Parse(hit.collider.gameObject.name.Substring(2, hit.collider.gameObject.name.Length - 2));
                        this.isClickMapBox = true;
                    }


                    if (hit.collider.gameObject.tag.Equals("Customs"))
                    {
                        //触发点击条件，hit.collider.gameObject不为空，buttonDown为空
                        if (buttonDown == null)
                        {
                            // Level tiles are named by their number. Anything above the highest
                            // open level does not arm a click.
                            int level = int.Parse(hit.collider.gameObject.name);
                            if (level <= LevelRecordDataList.GetInstance().GetMaxOpenLevel())
                            {
                                buttonDown = hit.collider.gameObject;
                                buttonNumber = int.Parse(hit.collider.gameObject.name);
                                if (buttonDown != null)
                                {
                                    isButtouOnClick = true;
                                    // Pressing the newest open level starts the character's
                                    // go-to-battle animation. Because buttonDown is now set, this
                                    // happens only once per gesture.
                                    if (buttonNumber == LevelRecordDataList.GetInstance().GetMaxOpenLevel())

                                    {
                                        MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
                                        if (mainMapCell != null)
                                        {
                                            mainMapCell.mapMaruko.GetComponent<MarukoAnimation>().StartMarukoGotoBattle(null);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                isButtouOnClick = false;
                            }
                        }
                        else if (hit.collider.gameObject != buttonDown)
                        {
                            // Sliding onto a different level tile cancels the armed click.
                            isButtouOnClick = false;
                        }
                    }
                    else
                    {
                        // Hitting anything that is not a level tile, or hitting nothing, cancels
                        // the level click but leaves the icon and box flags as they are.
                        isButtouOnClick = false;
                    }
                }
                else
                {
                    isButtouOnClick = false;
                }
            }
        }


        // A release needs the mouse button up and zero touches.
        if (Input.GetMouseButton(0) == false && this.touchIn)
        {
            if (Input.touchCount == 0 && this.touchIn)
            {
                this.touchIn = false;
                if (isButtouOnClick == true && enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
                {
                    ClickMapButton(buttonNumber);

                }
                // Cleared whether or not the level opened, so the next press can arm a tile again.
                buttonDown = null;
                if (this.isClickIcon == true && enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
                {
                    OnClickHeadIcon();
                }
                this.isClickIcon = false;

                if (this.isClickMapElement == true && enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
                {
                    OnClickMapElementIcon();
                }
                this.isClickMapElement = false;

                if (this.isClickMapBox == true && enableEnterGame && this.eventsystem.currentSelectedGameObject == null)
                {
                    OnClickMapBox();
                }
                this.isClickMapBox = false;

            }

        }
    }
    public void ClickMapButton(int number)
    {
        // Input is switched off here, and every branch below ends in StatBattleAfterClick, which
        // switches it back on and continues with buttonNumber.
        ChangeScene.TurnOffTouch();
        // Cleared first so that a later release cannot enter the level a second time.
        isButtouOnClick = false;
        #region  <!-- 检测战斗是否开启 -->
        MainMapCell mainMapCell = ChangeScene.GetMainMapCell();
        if (buttonNumber < LevelRecordDataList.GetInstance().GetMaxOpenLevel())
        {
            StatBattleAfterClick();
            return;
        }
        if (mainMapCell == null)
        {
            StatBattleAfterClick();
            return;
        }

        StatBattleAfterClick();

        #endregion
    }
    /// <summary>
    /// 开启战斗
    /// </summary>
    public void StatBattleAfterClick()
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_In");

        ChangeScene.TurnOnTouch();

        // 点击进入关卡
        AttackPrepare(buttonNumber);

        //点左下角第一个支线进度（1-1）
        if (buttonNumber == 1)
        {
            // Entering level 1 completes the main guide's first-level step.
            GuideViewManager.instance.CompleteGuideWithTypeAndStep(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickMapLevel1);
        }
    }

    /// <summary>
    /// 准备战斗进入界面
    /// </summary>
    /// <param name="number">关卡ID</param>
    public void AttackPrepare(int number)
    {
        // If a story must play before this level, the method stops and no dialog is created.
        if (GuideDataManager.instance.hasStoryBeforeAttackPrepare(number))
        {
            return;
        }
        if(buttonNumber == 36)
        {
            // Level 36 completes its own main guide step.
            GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickMapLevel36);
        }

        CreateAttackPrepare(number);
    }

    #region <!-- 进入战斗前的准备动画 -->

    /// <summary>
    /// 进入战斗前的画布
    /// </summary>
    /// <param name="number">关卡ID</param>
    public void CreateAttackPrepare(int number)
    {
        //读取关卡信息
        WelroTro.Data.Customs.CustomsDataList.GetInstance().ReadLevelData(number);
        // Must follow ReadLevelData, because it takes the level manager from the data loaded
        // there.
        levelManager = WelroTro.Data.Customs.CustomsDataList.GetInstance().levelData.levelManager;
        // The map camera is hidden before the dialog prefab is loaded into the checkpoint canvas,
        // and this component is passed along with it.
        this.sakuraCamera.gameObject.SetActive(false);
        MainMap_Change.changeInstance.LoadNewCheckpointDialogPrefabs("common/NewCheckpointDialogPrefabs2", "NewCheckpointDialogPrefabs2", CheckpointDialogCanvas.transform, this);
    }

    public static void UpBigMap()
    {
    }
    #endregion

    //===================get map box item turntable part====================
    #region 点击地图元素进行相应的操作
    /// <summary>
    /// on click map element icon, to do for element info
    /// </summary>
    public void OnClickMapElementIcon()
    {
    }
    #endregion

    #region 点击头像按钮会弹出人物信息
    /// <summary>
    /// 点击头像按钮会弹出人物信息
    /// </summary>
    public void OnClickHeadIcon()
    {
        Debug.Log("===========OnClickHeadIcon==================" + buttonNumber);
        // Passes the number taken from the icon's grandparent name.
        HeadInfoManager.Instance.ClickMapHead(buttonNumber);
        
    }//OnClickHeadIcon 点击头像按钮会弹出人物信息  end ==
    #endregion

    #region on mapbox click

    /// <summary>
    /// on map box icon click
    /// </summary>
    public void OnClickMapBox()
    {
        Debug.Log("===========OnClickMapBox==================" + buttonNumber);
        // Boxes numbered zero or below, such as "BX0", are ignored.
        if (buttonNumber <= 0)
        {
            return;
        }
        NetLoading.GetInstance().ShowLoading();
        // The coroutine runs synchronously up to its first yield, so the loading indicator shown
        // above is ended within this same call.
        StartCoroutine(LoadMapBoardAsset("common/MapBoxBoard", "MapBoxBoard"));
    }
    private IEnumerator LoadMapBoardAsset(string assetName, string prefabName)
    {
        NetLoading.GetInstance().EndLoading();
        AssetResources.instance.AddAssetName(assetName);
        // Polls once per frame until the asset request finishes.
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        // buttonNumber is read only after loading, so a box pressed while waiting replaces the
        // number that is used here.
        MapBoxRewardPlayerDataManager.GetInstance().OpenMapBoxBoard(buttonNumber, AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName));
    }
    #endregion
}
