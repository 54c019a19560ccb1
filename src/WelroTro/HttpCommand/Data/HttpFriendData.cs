namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// One friend, or one recommended player, as the social server sends it.
    /// </summary>
    public class HttpFriendData
    {
        public long playerID;
        public string playerName;
        public int playerLevel;
        public int petNum;
    }
}
