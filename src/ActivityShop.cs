using WelroTro.Data.Shop;

/// <summary>
/// A good shown among the activities.
/// </summary>
public class ActivityShop : ActivityData
{
    public ActivityShopData activityShopData;
}
