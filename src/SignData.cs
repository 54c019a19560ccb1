/// <summary>
/// One sign-in day: State 1 not yet claimable, 2 claimable, 3 claimed.
/// </summary>
public class SignData
{
    public int DayNum;
    public int PropID;
    public int PropNum;
    public int State;
}
