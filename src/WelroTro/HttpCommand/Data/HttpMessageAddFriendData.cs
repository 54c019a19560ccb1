namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Body of a friend request message.
    /// </summary>
    public class HttpMessageAddFriendData
    {
        public string playerName;
        public long playerID;
        public int messageCode;
    }
}
