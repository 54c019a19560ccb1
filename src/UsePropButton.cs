/*
 * Drives a single prop button in the battle bar, for the prop set in the PropID field. Awake loads
 * the prop data, reads any pre-battle count and shows or hides the button by unlock level.
 * UpdateData picks the count and sign to show, then UpdateState puts the button in a lock, buy or
 * use state, and each state attaches a fresh click listener. Clicks go to PropsBattlesMgr through
 * the delegates it assigns: buy when the count is empty, info (which opens the use panel) when a
 * prop is usable. Pre-battle items are shown and spent before owned ones.
 */
using System;
using System.Collections.Generic;
using WelroTro.Data.Customs;
using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
using WelroTro;
public class UsePropButton : MonoBehaviour
{
    public delegate void BuyItemCallBack(UsePropButton btn, int propID);
    public delegate void UseItemCallBack(UsePropButton btn, int propID);
    public delegate void UseItemInfoCallBack(UsePropButton btn, int propID, int num, BattleItemSign sign);
    public int PropID;
    public Image PropIcon;
    public Text num;
    public Image BuyIcon;
    public Image LockIcon;
    public Image ItemUse;
    public Image ItemTimeUse;
    public Button btn;
    /// <summary>
    /// Holds the last sign set by SetIconSign; it is passed to the info callback so the panel shows
    /// the same sign.
    /// </summary>
    private BattleItemSign ItemSign;
    public Image PropIconLock;
    public Image LockTip;
    public UseItemCallBack _UseItemCallBack;
    public UseItemInfoCallBack _UseItemInfoCallBack;
    public BuyItemCallBack _BuyItemCallBack;
    PropData propdata;
    public PropCkData propckdata;
    /// <summary>
    /// Read from the pre-battle list in Awake and lowered by one on each use.
    /// </summary>
    public int beforeBattleItemNum = 0;
    /// <summary>
    /// When set, the next use click runs it once and opens the info panel without the usual event
    /// checks.
    /// </summary>
    public Action guildCallFun;
    /// <summary>
    /// True while the owned count holds the item granted by the guide; PropsBattlesMgr reads it and
    /// clears it.
    /// </summary>
    public bool hasSendItem = false;
    void Awake()
    {
        // PropID must already be set, from the inspector, before Awake runs.
        propdata = PropDataList.GetInstance().GetPropdata(PropID);
        propckdata = PropCkDataList.GetInstance().GetPropCkdata(PropID);
        PropIcon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName);
        btn = GetComponent<Button>();
        PropIcon.SetNativeSize();
        GetBeforeBattleItemCount();
        UpdateData();
        //刷新道具状态 
        if (propdata.Item_Unlock_Level <= LevelRecordDataList.GetInstance().GetMaxOpenLevel())
        {
            PropIconLock.gameObject.SetActive(false);
            LockTip.gameObject.SetActive(false);
            this.gameObject.gameObject.SetActive(true);
        }
        else
        {
            PropIconLock.gameObject.SetActive(true);
            LockTip.gameObject.SetActive(true);
            this.gameObject.gameObject.SetActive(false);
            num.gameObject.SetActive(false);
        }
    }
    public void GuildSendItem()
    {
        // Grants one item only when the owned count is zero.
        if (propckdata.BuyNumber==0)
        {
            propckdata.BuyNumber = 1;
            hasSendItem = true;
            UpdateData();
        }
       
    }
    /// <summary>
    /// 更新道具数据
    /// </summary>
    public void UpdateData()
    {
        // Example: with BuyNumber 3 and beforeBattleItemNum 2, the button shows 2 with the
        // pre-battle sign. Once both are used it shows 3 with the permanent sign.
        int shownCount = propckdata.BuyNumber;
        SetIconSign(BattleItemSign.BattleForever);
        // This property always returns false, so the timed sign is never set here.
        if (CheckHasTimeBattleItem)
        {
            SetIconSign(BattleItemSign.BattleTime);
        }
        if (CheckHasBeforeBattleItem&&beforeBattleItemNum>0)
        {
            shownCount = beforeBattleItemNum;
            SetIconSign(BattleItemSign.BattleBefore);
        }
        num.text = shownCount.ToString();
        UpdateState();
    }
    /// <summary>
    /// 设置识标
    /// </summary>
    /// <param name="type"></param>
    private void SetIconSign(BattleItemSign type)
    {
        switch (type)
        {
            case BattleItemSign.BattleBefore:
                ItemTimeUse.gameObject.SetActive(false);
                ItemUse.gameObject.SetActive(true);
                ItemSign = BattleItemSign.BattleBefore;
                break;
            case BattleItemSign.BattleTime:
                ItemUse.gameObject.SetActive(false);
                ItemTimeUse.gameObject.SetActive(true);
                ItemSign = BattleItemSign.BattleTime;
                break;
            case BattleItemSign.BattleForever:
                ItemTimeUse.gameObject.SetActive(false);
                ItemUse.gameObject.SetActive(false);
                ItemSign = BattleItemSign.BattleForever;
                break;
        }
    }
    /// <summary>
    /// 是否有联合体的临时道具
    /// </summary>
    public bool CheckHasTimeBattleItem
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// 是否有战前使用道具
    /// </summary>
    public bool CheckHasBeforeBattleItem
    {
        get
        {
            if(beforeBattleItemNum>0)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 使用战前道具
    /// </summary>
    /// <returns></returns>
    public bool CheckUseBeforeBattleItem
    {
        get
        {
            // Gives the same result as CheckHasBeforeBattleItem.
            return CheckHasBeforeBattleItem && beforeBattleItemNum > 0;
        }
    }
    public void GetBeforeBattleItemCount()
    {
        // Takes the first entry matching PropID; with no match the count stays at its current
        // value, 0 by default.
        List<BattlePreData> preList = BattlePreDataManager.Instance.GetBattlePreList();
        foreach(BattlePreData data in preList)
        {
            if (data != null && data.ItemId == PropID)
            {
                beforeBattleItemNum = data.Num;
                break;
            }
        }
    }
    public void MinusBeforeBattleItem()
    {
        // The count never drops below zero.
        if (CheckHasBeforeBattleItem && beforeBattleItemNum > 0)
        {
            beforeBattleItemNum--;
        }
    }
    /// <summary>
    /// 更新识标
    /// </summary>
    public void UpdateState()
    {
        // A prop is usable only in its needed level, or anywhere when that level is 0. Example:
        // need level 0, no pre-battle items and BuyNumber 0 puts the button in the buy state.
        if (propckdata.Item_Need_Level == CustomsDataList.GetInstance().levelData.levelManager.levelID || propckdata.Item_Need_Level == 0)
        {
            int usableCount = propckdata.BuyNumber;
            if (CheckHasBeforeBattleItem)
            {
                usableCount = beforeBattleItemNum;
            }
            if (usableCount <= 0)
            {
                PropBuyState();
            }
            else
            {
                PropUseState();
            }
        }
        else
        {
            PropLockState();
        }
    }
    /// <summary>
    /// 锁着的状态
    /// </summary>
    private void PropLockState()
    {
        LockIcon.gameObject.SetActive(true);
        BuyIcon.gameObject.SetActive(false);
        num.gameObject.SetActive(false);
        btn.interactable = false;
    }
    /// <summary>
    /// 购买状态
    /// </summary>
    private void PropBuyState()
    {
        LockIcon.gameObject.SetActive(false);
        BuyIcon.gameObject.SetActive(true);
        num.gameObject.SetActive(false);
        btn.interactable = true;
        // Old listeners are removed so that switching states never stacks click handlers.
        btn.onClick.RemoveAllListeners();
        //购买道具
        btn.onClick.AddListener(() =>
        {
            // A buy click is ignored unless BlockManager events are on, BattleItemLogic allows
            // items and no block guide is running.
            if (BlockManager.GetBlockManager().EventEnable &&
                BattleItemLogic.CanUseItem &&
                BlockManager.GetBlockManager().blockGuide.isGuide == false)
            {
                BuyItem(propdata.Item_ID);
            }
        });
    }

    /// <summary>
    /// 使用状态
    /// </summary>
    private void PropUseState()
    {
        LockIcon.gameObject.SetActive(false);
        BuyIcon.gameObject.SetActive(false);
        num.gameObject.SetActive(true);
        btn.interactable = true;
        btn.onClick.RemoveAllListeners();
        //使用道具
        btn.onClick.AddListener(() =>
        {
            // Skill 6 clicks are ignored while damgeDouble is above zero.
            if (propdata.Item_Skill_ID==6)
            {
                if (BattleItemLogic.GetInstance().damgeDouble>0)
                {
                    
                    return;
                }
            }    
            if (guildCallFun!=null)
            {
                guildCallFun();
                guildCallFun = null;
                if (_UseItemInfoCallBack != null)
                {
                    // The count is read back from the displayed text, which holds the number
                    // UpdateData chose.
                    int useNum = int.Parse(num.text);
                    _UseItemInfoCallBack(this, propdata.Item_ID, useNum, ItemSign);
                }
            }
            else if (BlockManager.GetBlockManager().EventEnable &&
                    BattleItemLogic.CanUseItem && BlockManager.GetBlockManager().blockGuide.isGuide==false)
            {
                UseItem(propdata.Item_ID);
            }
        });
    }

    /// <summary>
    /// Called by PropsBattlesMgr after a purchase and goes through the same event check as a click.
    /// </summary>
    public void UseItemAfterBuy()
    {
        UseItem(propdata.Item_ID);
    }
    void UseItem(int propID)
    {
        // Nothing happens while BlockManager events are off.
        if (!BlockManager.GetBlockManager().EventEnable)
        {
            return;
        }
        if (_UseItemInfoCallBack != null)
        {
            int useNum =int.Parse(num.text);
            _UseItemInfoCallBack(this,propID,useNum,ItemSign);
        }
    }
    void BuyItem(int propID)
    {
        if (_BuyItemCallBack != null)
        {
            _BuyItemCallBack(this,propID);
        }
    }
}
