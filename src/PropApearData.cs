/// <summary>
/// One row of the ItemPosOpen table: the level at which an item slot opens.
/// </summary>
public class PropApearData
{
    public int OpenNumber;
}
