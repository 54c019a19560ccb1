/// <summary>
/// One activity reward: the prop ID and its count.
/// </summary>
public class ActiveData
{
    public int ActiveReward;
    public int Activenumber;
}
