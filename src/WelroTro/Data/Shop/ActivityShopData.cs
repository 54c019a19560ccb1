namespace WelroTro.Data.Shop
{
    /// <summary>
    /// A pack of several items sold as one good.
    /// </summary>
    public class ActivityShopData : ShopData
    {
        public string Item_ImageFileName;
        public string Item_LineFileName;
        public new int[] Item_PropID;
        public new int[] Item_PropCount;
    }
}
