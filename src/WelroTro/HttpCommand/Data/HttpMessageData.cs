namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// One inbox message; messageType says which of the three bodies is filled.
    /// </summary>
    public class HttpMessageData
    {
        public enum MESSAGE_TYPE
        {
            REQUSET_GIFT,
            HELP,
            REWARD_GIFT,
            ADD_FRIEND
        }

        public MESSAGE_TYPE messageType;
        public HttpMessageGiftData messageGift;
        public HttpMessageHelpData messageHelp;
        public HttpMessageAddFriendData messageAddFriend;
    }
}
