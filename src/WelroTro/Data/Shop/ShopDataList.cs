using System;
using System.Collections;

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

        public void BuyCallBack(ShopData data, int count, float price, bool isBattle)
        {
            throw new NotImplementedException();
        }
    }
}
