/*
 * How a good is paid; ShopDataList.BuyCallBack branches on it.
 */
namespace WelroTro.Data.Shop
{
    public enum SpendType
    {
        Type_Diamond,
        Type_Gold,
        Type_Money,
    }
}
