/// <summary>
/// Stock of one item: BuyNumber is the count held, UseNumber the uses not yet reported to the
/// server.
/// </summary>
public class PropCkData
{
    public int ItemID;
    public int BuyNumber;
    public int UseNumber;
    /// <summary>
    /// The only level the item may be used in; 0 means any level.
    /// </summary>
    public int Item_Need_Level;
}
