namespace WelroTro.Data.Shop
{
    /// <summary>
    /// Shop tab of a good; the server's "Type" field holds these numbers.
    /// </summary>
    public enum ShopType
    {
        Type_Prop = 1,
        Type_Diamond = 2,
        Type_Monthly = 3,
        Type_Activity = 4,
    }
}
