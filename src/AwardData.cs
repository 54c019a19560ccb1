/// <summary>
/// One item shown by AwardManager: prop id and count.
/// </summary>
public class AwardData
{
    public int PropID;
    public int PropNum;

    public AwardData(int PropID, int PropNum)
    {
        this.PropID = PropID;
        this.PropNum = PropNum;
    }
}
