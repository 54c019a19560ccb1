/// <summary>
/// A month card the player owns: card id (1001 and up) and the number the server sends with it.
/// </summary>
public class MyMonthlyData
{
    public int ID;
    public int LeftDays;
}
