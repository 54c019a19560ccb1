namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Body of a gift request or gift reward message.
    /// </summary>
    public class HttpMessageGiftData
    {
        public string playerName;
        public int giftCode;
        public long playerID;
        public int messageCode;
    }
}
