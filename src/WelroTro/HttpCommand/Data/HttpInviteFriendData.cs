namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// A player this account invited, with the highest level that player reached.
    /// </summary>
    public class HttpInviteFriendData
    {
        public long playerID;
        public int maxLevel;
    }
}
