using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Shop;

/// <summary>
/// A pre-battle item slot; pendingProps holds the item waiting for the player's answer to the buy prompt.
/// </summary>
public class UsePropPrefabs : MonoBehaviour
{
    public static List<PropBattleData> pendingProps = new List<PropBattleData>();
    public Image icon;

    /// <summary>
    /// The slot takes the item for the battle: one held moves into the pre-battle items; one not
    /// held is bought first (the shop's goods for it, the balance checked here, the payment on the
    /// server), then taken.
    /// </summary>
    public void check(PropBattleData data)
    {
        int id = data.ItemData.Item_ID;
        if (PropCkDataList.GetInstance().GetBuyNumber(id) > 0)
        {
            PropCkDataList.GetInstance().UseProp(id, true);
            BattlePreDataManager.Instance.GetBattlePreList().Add(new BattlePreData { ItemId = id, Num = 1 });
            icon.sprite = WelrotroSprite.LoadSprite("Props_Icon_" + id, "PublicTexture");
            return;
        }
        ShopData goods = ShopDataList.GetInstance().GetShopdataByTypeAndPropID(ShopType.Type_Prop, id);
        if (goods == null || !PlayerInfo.instance.playerData.CheckPlayerDiamonds(goods.Item_SpendData.Value))
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足", "PlayerInfoUICanvas");
            return;
        }
        LinesGameHttpByPhp.GetInstance().BuyShopByPHP(isSuccess =>
        {
            if (isSuccess)
            {
                PlayerInfo.instance.playerData.addPlayerDiamonds(-goods.Item_SpendData.Value);
                PropCkDataList.GetInstance().SetBuyNum(id, goods.Item_PropCount);
                check(data);
            }
        }, goods.Item_Id, 1);
    }
}
