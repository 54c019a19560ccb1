/*
 * Manages props during a card battle: using, cancelling and buying them. Start collects the child
 * UsePropButtons and routes their buy and info callbacks here. The info panel's use action calls
 * UseProp. Skills 1, 2 and 5 set itemUseState to 1 and register HandleUseItem with the
 * BlockManager. Other skills are spent and applied at once. HandleUseItem resets both itemType and
 * itemUseState; CancelUserProp resets only the state. Buying checks the player's currency, makes a
 * server call, then refreshes every button and uses the bought prop through the button that asked
 * for it.
 */
using System;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;
using WelroTro.HttpCommand;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 主要负责卡牌战斗时的道具管理，包括道具的触发，道具购买等
/// </summary>
/// 
public class PropsBattlesMgr : MonoBehaviour
{ 

    public BuyBattleItem BuyPrefab;
    /// <summary>
    /// Filled in Start. BuyShopSuccess refreshes each entry after a purchase.
    /// </summary>
    private UsePropButton[] props;//道具
    public BattleLogic battleLogic;//战斗相关
    public GameObject PropsInfoObj;//道具信息显示
    /// <summary>
    /// 0 means idle and 1 means a prop is in use. While it is 1, UseProp ignores other skills and
    /// PopBuyPropPanel refuses to open.
    /// </summary>
    public int _itemUseState=0;//道具状态是否可用;
    /// <summary>
    /// Holds the skill ID of the prop being used, or -1 when none is.
    /// </summary>
    public int _itemType=-1;  //道具类型
    public UsePropButton currentSelectItemButton;//当前选择的道具按钮
    public bool isPopUpPropInfo = false;//是否正在弹出识标
    public int itemUseState
    {
        get { return _itemUseState; }
        set {
            _itemUseState = value;
        }
    }
    public int itemType 
    {
        get { return _itemType; } 
        set 
        { 
            _itemType = value; 
        }
    }
 
    void Start()
    {
        // This overload skips components on inactive objects, so a button disabled in its own
        // Awake (a locked prop) gets no callbacks.
        props = GetComponentsInChildren<UsePropButton>();
        foreach(UsePropButton btn in props)
        {
            btn._BuyItemCallBack = new UsePropButton.BuyItemCallBack(PopBuyPropPanel);
            btn._UseItemInfoCallBack = new UsePropButton.UseItemInfoCallBack(SetPropsInfo);
        }
        //如果是镜像关卡就要隐藏
        gameObject.SetActive(!battleLogic.isCopyLevel);
    }
    //使用道具
    public void UseProp(UsePropButton btn,int propID)
    {
        currentSelectItemButton = btn;
        // While a prop is in use, a prop with a different skill is ignored. The same skill falls
        // through, and the switch below turns it off.
        if (itemUseState == 1 && itemType != PropDataList.GetInstance().GetPropdata(propID).Item_Skill_ID)
        {
            return;
        }
        PropData data = PropDataList.GetInstance().GetPropdata(propID);
        if (data == null)
        {
            return;
        }
        bool applyNow = false;
        //判断使用的类型
        itemType = data.Item_Skill_ID;
        // Any earlier block selection is dropped before a new one is registered.
        battleLogic.blockManager.CheckItemUsing(false, null, null);
        switch (itemType)
        {
            case 1:
            case 2:
            case 5:                
                // Example: tapping a skill 2 prop while idle sets state 1 and registers
                // HandleUseItem. Tapping it again sets state 0, and since the selection was
                // already dropped above, this cancels the use.
                if (itemUseState == 0)
                {
                    itemUseState = 1;
                    battleLogic.blockManager.CheckItemUsing(true, HandleUseItem, data);
                }
                else if (itemUseState == 1)
                {
                    itemUseState = 0;
                }
                // Skills 1, 2 and 5 are not spent here; HandleUseItem spends them when the
                // BlockManager calls it back.
                return;
            default:
                applyNow = true;
                break;
        }
        // Every other skill is spent now, then applied and reset by HandleUseItem.
        UpadteItemData();
        itemUseState = 1;
        if (applyNow)
        {
            HandleUseItem();
        }

    }

    //取消道具
    void CancelUserProp()
    {
        // itemType keeps its last value until the next UseProp or HandleUseItem.
        itemUseState = 0;
        battleLogic.blockManager.CheckItemUsing(false, null, null);
        isPopUpPropInfo = false;
    }

    //点击道具信息
    void SetPropsInfo(UsePropButton btn,int propID,int num,BattleItemSign sign)
    {
        isPopUpPropInfo = true;
        PropsInfoObj.SetActive(true);
        PropsInfo info = PropsInfoObj.GetComponent<PropsInfo>();
        if(info != null)
        {
            info.Init(btn, propID, num, sign, false, UseProp, CancelUserProp);
        }
        // Logs an event whose name carries the prop ID.
        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItem_"+propID, 0);
    }

    /// <summary>
    /// 处理取消识标
    /// </summary>
    public void HandCancelPropsInfo()
    {
        // Only acts while the info panel is up; ClickCancel hides it and runs CancelUserProp.
        if (isPopUpPropInfo)
        {
            PropsInfo info_ = PropsInfoObj.GetComponent<PropsInfo>();
            info_.ClickCancel();
        }
    }
    //更新道具的数目
    public void UpadteItemData()
    {

        // Pre-battle items are spent before owned ones. Otherwise the owned count is used through
        // PropCkDataList. useFlag is false once, for a count granted by the guide (hasSendItem),
        // and that flag is cleared here.
        if (currentSelectItemButton!=null&&currentSelectItemButton.CheckUseBeforeBattleItem)
        {
            currentSelectItemButton.MinusBeforeBattleItem();
        }
        else
        {
            bool useFlag = true;
            if (currentSelectItemButton.hasSendItem)
            {
                useFlag = false;
                currentSelectItemButton.hasSendItem = false;
            }
            PropCkDataList.GetInstance().UseProp(currentSelectItemButton.PropID, useFlag);
            // Records one use of this prop with a label and the current time.
            TalkDataManager.getInstance().UseItem(currentSelectItemButton.PropID, 1, "战中使用", DateTime.Now.ToString());


        }
        currentSelectItemButton.UpdateData();

    }
    /// <summary>
    /// 道具处理
    /// </summary>
    public void HandleUseItem()
    {
        // Skills 1, 2 and 5 only spend their count here. Skills 3, 4 and 6 were already spent in
        // UseProp and now trigger their battle effect.
        switch (itemType)
        {
            case 1:
                UpadteItemData();
                break;
            case 2:
                UpadteItemData();
                break;
            case 3:
                battleLogic.blockManager.battleItem.UseRefreshBlocksItem();
                break;
            case 4:
                battleLogic.blockManager.battleItem.UseRandomSkillItem();
                break;
            case 5:
                UpadteItemData();
                break;
            case 6:
                PropData data = PropDataList.GetInstance().GetPropdata(currentSelectItemButton.PropID);
                // The pepper effect takes its strength from the prop's Item_Skill_Value.
                battleLogic.blockManager.battleItem.PepperItem(data.Item_Skill_Value);
                break;
        }
         // Every path, including unknown skill IDs, ends idle with no block selection.
         itemType = -1;
         itemUseState = 0;
         battleLogic.blockManager.CheckItemUsing(false, null, null);
         isPopUpPropInfo = false;
    }

    /// <summary>
    /// 购买道具面板
    /// </summary>
    /// <param name="propID"></param>
    void PopBuyPropPanel(UsePropButton btn,int propID)
    {
        // No purchase can start while a prop is in use.
        if (itemUseState == 1) 
        {
            return;
        }
        // Kept so BuyShopSuccess can use the bought prop through the same button.
        buyPropId = propID;
        buyPropButton = btn;
        BuyBattleItem buy = Instantiate(BuyPrefab, transform.position, Quaternion.identity) as BuyBattleItem;
        // The panel is placed two levels up the hierarchy, at the local origin with unit scale.
        buy.transform.SetParent(transform.parent.parent);
        buy.transform.localPosition = new Vector3(0, 0, 0);
        buy.transform.localScale = new Vector3(1, 1, 1);
        ShopData _shopData = ShopDataList.GetInstance().GetShopdataByTypeAndPropID(ShopType.Type_Prop, propID);
        buy.InitData(_shopData.Item_IconFileName, _shopData.Item_Type, _shopData.Item_SpendData.Types, _shopData.Item_SpendData.Value, _shopData.Item_Description,_shopData.Item_Name);
        // The lambda ignores its own arguments and reads BuyCount and BuyPrice from the panel at
        // the time of the call.
        buy.BuyCallback = (buyCount, price) => BuyCallBack(_shopData, buy.BuyCount, buy.BuyPrice);

        //屏蔽点击非购买面板消失的效果
         BlockManager.GetBlockManager().PlayerEventEnable_UI = false;
    }

    private int buyPropId = 0;
    private UsePropButton buyPropButton;

    /// <summary>
    /// 购买道具回调方法
    /// </summary>
    /// <param name="data"></param>
    /// <param name="count"></param>
    /// <param name="price"></param>
    public void BuyCallBack(ShopData data, int count, float price)
    {
        // Events are turned back on first, so every outcome below leaves them on, including the
        // early return.
        BlockManager.GetBlockManager().PlayerEventEnable_UI = true;
        bool tmp = false;
        // Only diamond and gold prices are checked against the player's balance. Any other spend
        // type shows a prompt and stops without a server call.
        if (data.Item_SpendData.Types == SpendType.Type_Diamond)
        {
            tmp = PlayerInfo.instance.playerData.CheckPlayerDiamonds(price);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            tmp = PlayerInfo.instance.playerData.CheckPlayerGolds(price);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
            return;
        }

        if (tmp)
        {
            // The purchase is sent to the server with the shop item ID and count; only a true
            // result goes on to BuyShopSuccess.
            LinesGameHttpByPhp.GetInstance().BuyShopByPHP((bool s) =>
            {
                if (s)
                {
                    BuyShopSuccess(data, count, price);
                }

            }, data.Item_Id, count);
        }

        else
        {
            BuyShopField(data);
        }
    }


    /// <summary>
    /// 购买成功回调方法
    /// </summary>
    /// <param name="data"></param>
    /// <param name="buyCount"></param>
    /// <param name="price"></param>
    public void BuyShopSuccess(ShopData data, int buyCount, float price)
    {
        // From BuyCallBack only diamond or gold purchases get here. The price is taken off by
        // adding its negative.
        if (data.Item_SpendData.Types == SpendType.Type_Money)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("第三方购买", transform.parent);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Gold)
        {
            PlayerInfo.instance.playerData.addPlayerGolds(-price);
        }
        else if (data.Item_SpendData.Types == SpendType.Type_Diamond)
        {
            PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
        }
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", transform.parent);
        // Stock counts are set only for prop IDs 1 to 9.
        if (data.Item_PropID > 0 && data.Item_PropID < 10)
        {
            PropCkDataList.GetInstance().SetBuyNum(data.Item_PropID, buyCount);
        }
        // Every button is refreshed, so each one's count and its buy or use state match the new
        // stock.
        foreach(UsePropButton prop in props)
        {
            prop.UpdateData();
        }
        //购买之后直接使用
        buyPropButton.UseItemAfterBuy();
        TalkDataManager.getInstance().BuyItem(data.Item_Id, buyCount, "战斗中购买", DateTime.Now.ToString());

    }
    /// <summary>
    /// 购买失败处理
    /// </summary>
    /// <param name="data"></param>
    public void BuyShopField(ShopData data)
    {
        // Any type other than diamond is reported as a gold shortage.
        if (data.Item_SpendData.Types == SpendType.Type_Diamond)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", transform.parent);
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("金币不足", transform.parent);
        }
    }
    





}
