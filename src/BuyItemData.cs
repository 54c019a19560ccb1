/// <summary>
/// One line of a role material purchase: shop good id and count.
/// </summary>
public class BuyItemData
{
    public int shopID;
    public int shopNum;
}
