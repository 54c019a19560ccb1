/// <summary>
/// Invite counters from "PlayerInviteAction/getInviteInfo/".
/// </summary>
public class ShareAwardManager
{
    public static ShareAwardManager Instance = new ShareAwardManager();

    public int beInviteNum;
    public int receiveSum;
    public int receiveNum;
    public int receiveMax;
}
