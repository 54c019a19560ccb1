namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Body of a level help request: the friend's level and how often it was helped already.
    /// </summary>
    public class HttpMessageHelpData
    {
        public string playerName;
        public int levelID;
        public long playerID;
        public int helpNum;
        public int messageCode;
    }
}
