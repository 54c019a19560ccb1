/*
 * Holds the shop's goods in a lazily created singleton list and runs purchases. BuyCallBack picks
 * the path from the good's spend type: real-money goods go to NativeManager.Pay, while diamond and
 * gold goods are checked against the local balance and then sent to the server. Both paths reach
 * BuySuccess only on a confirmed success. BuySuccess deducts the currency locally, credits the
 * props and raises successEventCallBack.
 */
using System;
using System.Collections;
using WelroTro.Data.PlayerData;

namespace WelroTro.Data.Shop
{
    public class ShopDataList
    {
        private static ShopDataList _instance;

        public static ShopDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ShopDataList();
            }
            return _instance;
        }

        /// <summary>
        /// Nothing in this class adds to the list; the lookups below scan it in insertion order and
        /// return the first match or null.
        /// </summary>
        public ArrayList Shoplist = new ArrayList();

        /// <summary>
        /// Raised with the good after a purchase went through.
        /// </summary>
        public Action<ShopData> successEventCallBack;

        public ShopData GetShopdata(int id)
        {
            for (int i = 0; i < Shoplist.Count; i++)
            {
                ShopData data = (ShopData)Shoplist[i];
                if (data.Item_Id == id)
                {
                    return data;
                }
            }
            return null;
        }

        public ShopData GetShopdataByTypeAndPropID(ShopType type, int propID)
        {
            for (int i = 0; i < Shoplist.Count; i++)
            {
                ShopData data = (ShopData)Shoplist[i];
                if (data.Item_Type == type && data.Item_PropID == propID)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Buys count of the good for price in all: diamond and gold goods through the server once the
        /// balance is enough, real-money goods through the phone's billing with the good's id and item
        /// counts (an offer's each) as its payload (Pay answers PaySuccess, PayFailed or PayCancel).
        /// successEventCallBack is raised when the purchase went through.
        /// </summary>
        public void BuyCallBack(ShopData data, int count, float price, bool isBattle)
        {
            SpendType type = data.Item_SpendData.Types;
            if (type == SpendType.Type_Money)
            {
                GameUser user = new GameUser(PlayerInfo.instance.playerData.playerID.ToString());
                ActivityShopData pack = data as ActivityShopData;
                // An offer (ActivityShopData) lists several props, so each count is multiplied and
                // joined with '|'. Example: good 12 with counts 2 and 5, bought 3 times, gives
                // "12|6|15"; a plain good 12 with count 10, bought twice, gives "12|20".
                string counts = pack != null ? string.Join("|", Array.ConvertAll(pack.Item_PropCount, n => n * count)) : (data.Item_PropCount * count).ToString();
                // The price is passed as a long of price times 100, so 6 becomes 600.
                GameProduct product = new GameProduct(string.Empty, data.Item_Id.ToString(), data.Item_Name, data.Item_Description,
                                                      (long)(price * 100), data.Item_Id + "|" + counts, data.Item_AppleID);
                // BuySuccess gets a price of 0 because the payment went through billing, not
                // through an in-game balance.
                NativeManager.Instance.Pay(user, product, isSuc => { if (isSuc) BuySuccess(data, count, 0); });
                return;
            }
            PlayerData.PlayerData player = PlayerInfo.instance.playerData;
            // Diamond goods check diamonds; the only other type that reaches here is gold, which
            // checks gold.
            if (type == SpendType.Type_Diamond ? !player.CheckPlayerDiamonds(price) : !player.CheckPlayerGolds(price))
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(type == SpendType.Type_Diamond ? "钻石不足" : "金币不足", "PlayerInfoUICanvas");
                return;
            }
            HttpCommand.CommandDelegateGameCallBack bought = s => { if (s) BuySuccess(data, count, price); };
            // The battle request sends only the good's id, without count.
            if (isBattle)
                LinesGameHttpByPhp.GetInstance().BattleBuyShopByPHP(bought, data.Item_Id);
            else
                LinesGameHttpByPhp.GetInstance().BuyShopByPHP(bought, data.Item_Id, count);
        }

        private void BuySuccess(ShopData data, int count, float price)
        {
            // Balances change only after the server or billing has confirmed, so a failed request
            // leaves them untouched.
            if (data.Item_SpendData.Types == SpendType.Type_Diamond)
                PlayerInfo.instance.playerData.addPlayerDiamonds(-price);
            else if (data.Item_SpendData.Types == SpendType.Type_Gold)
                PlayerInfo.instance.playerData.addPlayerGolds(-price);
            ActivityShopData pack = data as ActivityShopData;
            // An offer credits each of its props with that prop's count times count; a plain good
            // credits its single prop.
            for (int i = 0; pack != null && i < pack.Item_PropID.Length; i++)
                PlayerInfo.instance.AddInfoDataByPropID(pack.Item_PropID[i], pack.Item_PropCount[i] * count);
            if (pack == null)
                PlayerInfo.instance.AddInfoDataByPropID(data.Item_PropID, data.Item_PropCount * count);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("购买成功", "PlayerInfoUICanvas");
            if (successEventCallBack != null)
                successEventCallBack(data);
        }
    }
}
