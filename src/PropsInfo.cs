/*
 * Info panel for a single prop: it shows the icon, name, description, count and a sign for
 * pre-battle, timed or permanent items. Init fills it from PropDataList and picks the flow. Props
 * with skill 3, 4 or 6 need no block and wait for ClickUse to call the use callback. All other
 * props call the callback at once and ask the BlockManager to pick a block at random. ClickUse
 * then confirms the selected block or cancels; ClickCancel hides the panel, runs the cancel action
 * and turns player events back on. At main-guide steps 26 and 35 it also puts a guide over the use
 * button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
/// <summary>
/// 道具识标、识标上的按钮会调用到这个脚本“发射”方法起到发射道具的效果
/// </summary>
public class PropsInfo : MonoBehaviour
{
    public Image Icon;
    public Text Num;
    public Text Name;
    public Text Info;
    public Image SignTemp;
    public Image SignTime;
    public Image MengBan;
    private UsePropButton useProp;
    private int propId;
    /// <summary>
    /// The use action passed to Init, UseProp when the panel is opened by PropsBattlesMgr.
    /// </summary>
    private UsePropButton.UseItemCallBack useCallBack;
    private PropData propdata;
    private Action CancelItemUseProp;
    public Button useButton;
    /// <summary>
    /// Set only by HandleGuild; ClickUse runs it before anything else.
    /// </summary>
    private Action guildCallFun;
    void Start()
    {
    }
    public void Init(UsePropButton prop,int PropID, int num, BattleItemSign sign,bool isNeedBg, UsePropButton.UseItemCallBack callBack,Action _CancelItemUseProp)
    {
        propdata = PropDataList.GetInstance().GetPropdata(PropID);  
        useProp = prop;
        propId = PropID;
        Num.text = num.ToString();
        Name.text = propdata.Item_Name;
        Info.text = propdata.Item_Description;
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName);
        useCallBack = callBack;
        CancelItemUseProp = _CancelItemUseProp;
        SetSign(sign);
        // Props that need no block always take the background and lock player events. For the
        // others it is up to the caller; PropsBattlesMgr passes false.
        if (!isNeedSelectBlock)
        {
            isNeedBg = true;
        }
        else
        {
            useCallBack(useProp, propId);
            RandomSelectBlockToUseItem();
        }
        if (isNeedBg)
        {
            // Player events stay off until ClickUse or ClickCancel turns them back on.
            BlockManager.GetBlockManager().PlayerEventEnable = false;
        }
        SetMengBan(isNeedBg);
        ShowUseGuild();
    }
    void ShowUseGuild()
    {
        // Only main-guide steps 26 and 35 start a guide here.
        int currentStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (currentStep == 26)
        {
            HandleGuild(8, 26);
        }
        if (currentStep == 35)
        {
            HandleGuild(10, 35);

        }
       
    }
    public void HandleGuild(int level, int step)
    {
        // Both steps use the same prefab, Guide_0_8_2, with level 8 on the guide view.
        GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject, useButton.gameObject, GuideDataManager.GuideType.MainGuide, step);
        Transform parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);
        GameObject animationObj=GuildLeve(8, "Guide_0_8_2", null, parent);
        // The stored action restores the use button's canvas and raycaster settings one frame
        // later. It also removes the guide background and animation, completes the step and shows
        // the button. At step 35 it has the prop button grant one free item.
        guildCallFun = () =>
        {
            StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas, selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder, selectObject.guideUIHasGraphRaycaster));
            GameObject.DestroyImmediate(GuideViewManager.instance.guideUIBackground);
            GuideViewManager.instance.guideUIBackground = null;
            Destroy(animationObj);
            GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, step);
            useButton.gameObject.SetActive(true);
            if (step== 35 && useProp!=null)
            {
                useProp.GuildSendItem();
            }
            GuideDataManager.instance.isInGuide = false;
        };
    }
    /// <summary>
    /// Puts back the Canvas and GraphicRaycaster state saved in the GuideSelectObject: components
    /// are added or removed to match the saved flags, and the sorting is restored. The object is
    /// then hidden and shown again after the end of the frame; the null check covers it being
    /// destroyed in between.
    /// </summary>
    public IEnumerator ResetUIObjectLayer(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        UnityEngine.UI.GraphicRaycaster caster = selectUIObject.GetComponent<UnityEngine.UI.GraphicRaycaster>();
        if (!guideUIHasGraphRaycaster_)
        {
            if (caster != null)
            {
                Destroy(caster);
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
        if (!guideUIHasCanvas_)
        {
            if (canvas != null)
            {
                Destroy(canvas);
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
    GameObject GuildLeve(int _level, string prefabName, GuideBattleGamePlay.GuidePanelClickSure callback = null, Transform parent = null)
    {
        // The prefab is read from Resources under Prefabs/Guide/. It must carry a
        // GuideBattleGamePlay component, whose click callback is set, possibly to null.
        GameObject guidePrefab = Resources.Load("Prefabs/Guide/" + prefabName) as GameObject;
        GameObject guideObject = GameObject.Instantiate(guidePrefab) as GameObject;

        if (parent != null)
        {
            guideObject.transform.SetParent(parent);
        }

        #region sth.about transform
        Transform guideTransform = guideObject.transform;
        guideTransform.localPosition = Vector3.zero;
        guideTransform.localEulerAngles = Vector3.zero;
        guideTransform.localScale = Vector3.one;

        #endregion
        guideTransform.GetComponent<GuideBattleGamePlay>().clickSureCallBack = callback;
        return guideObject;
    }
    /// <summary>
    /// 选择道具作用的位置，如果没有道具作用的位置，直接使用道具
    /// </summary>
    public void RandomSelectBlockToUseItem()
    {
        BlockManager.GetBlockManager().RandomSelectBlockToUseItem();
    }
    /// <summary>
    /// The dark overlay is shown or hidden only when playerLightProtect is 2; otherwise it is left
    /// as it is.
    /// </summary>
    private void SetMengBan(bool isShow)
    {
        if (PlayerInfo.instance.playerData.playerLightProtect == 2)
        {
            MengBan.gameObject.SetActive(isShow);
        }
        
    }
    private void SetSign(BattleItemSign type)
    {
        switch (type)
        {
            case BattleItemSign.BattleBefore:
                SignTime.gameObject.SetActive(false);
                SignTemp.gameObject.SetActive(true);
                break;
            case BattleItemSign.BattleTime:
                SignTemp.gameObject.SetActive(false);
                SignTime.gameObject.SetActive(true);
                break;
            case BattleItemSign.BattleForever:
                SignTime.gameObject.SetActive(false);
                SignTemp.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Skills 3, 4 and 6 need no block; every other ID, unknown ones included, counts as needing
    /// one.
    /// </summary>
    private bool isNeedSelectBlock
    {
        get
        {
            if (propdata.Item_Skill_ID==6||propdata.Item_Skill_ID==4||propdata.Item_Skill_ID==3)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 发射道具
    /// </summary>
    public void ClickUse()
    {
        Debug.Log("===================ClickUse");
        if (guildCallFun != null)
        {
            guildCallFun();
        }
        // During the block guide the use button acts as cancel.
        if (BlockManager.GetBlockManager().blockGuide.isGuide)
        {
            ClickCancel();
            return;
        }
        if (!isNeedSelectBlock)
        {
            if (this.useCallBack != null)
            {
                bool canUse = true;
                // A skill 1 prop refuses with a prompt when the monster has no defense type.
                if (this.propdata.Item_Skill_ID == 1)
                {
                    if (BlockManager.GetBlockManager().battleLogic.battleMoster.GetDefenseType() == BlockData.BlockCategory.BlockNone)
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("没有免疫怪技能,无需使用！", "PlayerInfoUICanvas");
                        canUse = false;

                    }
                }
                if (canUse)
                {
                    this.useCallBack(this.useProp, this.propId);
                }
            }
        }
        else
        {
            // Skill 1 takes a target block too, so it is refused here when the monster has no
            // defense type. Without a selected block the use button acts as a cancel.
            if (this.propdata.Item_Skill_ID == 1 && BlockManager.GetBlockManager().battleLogic.battleMoster.GetDefenseType() == BlockData.BlockCategory.BlockNone)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("没有免疫怪技能,无需使用！", "PlayerInfoUICanvas");
                ClickCancel();
            }
            else if (BlockManager.GetBlockManager().itemSelectBlock != null)
            {
                // Applies the prop to the block the BlockManager has selected.
                BlockManager.GetBlockManager().ConfirmReleaseItem();
            }
            else
            {
                ClickCancel();
            }
        }
    
        // Except during the block guide, every use click hides the panel, turns player events back
        // on and logs the prop ID.
        this.gameObject.SetActive(false);
        EnablePalyerEvent();
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItemUse_" + propdata.Item_ID, 0);
    }

    /// <summary>
    /// 点击识标上的取消按钮
    /// </summary>
    public void ClickCancel()
    {
        Debug.Log("=====================clickcancel");
        // The panel is hidden before the cancel action and the BlockManager cleanup run.
        this.gameObject.SetActive(false);
        if(CancelItemUseProp!=null)
        {
            CancelItemUseProp();
        }
        EnablePalyerEvent();
        BlockManager.GetBlockManager().DelegeFlagTOUseItemBlock();
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItemCancle_" + propdata.Item_ID, 0);
    }

    private void EnablePalyerEvent()
    {
        BlockManager.GetBlockManager().PlayerEventEnable = true;
    }
}
