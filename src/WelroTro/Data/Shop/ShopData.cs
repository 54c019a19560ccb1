/*
 * One good on sale. ShopDataList finds it by Item_Id, or by type and prop, and Item_SpendData
 * decides whether it is bought with diamonds, gold or real money.
 */
namespace WelroTro.Data.Shop
{
    public class ShopData
    {
        public int Item_Id;
        public ShopType Item_Type;
        public string Item_Name;
        public string Item_Description;
        public string Item_AppleID;
        public string Item_IconFileName;
        public int Item_PropID;
        public int Item_PropCount;
        public SpendData Item_SpendData;
        /// <summary>
        /// Purchases left; -1 means unlimited.
        /// </summary>
        public int Item_Purchase;
        /// <summary>
        /// 1 shown, 2 hidden.
        /// </summary>
        public int Item_IsShow;
        public int Item_Discount;
        public int Item_DiscountPrice;
        public int Item_NextShopID;
        public int ItemSort;
        public int ItemGiveDiamond;
    }
}
