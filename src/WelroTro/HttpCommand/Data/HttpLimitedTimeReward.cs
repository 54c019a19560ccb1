namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// The buff of the current limited-time reward level.
    /// </summary>
    public class HttpLimitedTimeReward
    {
        private static HttpLimitedTimeReward _instance = new HttpLimitedTimeReward();

        public int BuffID;

        public static HttpLimitedTimeReward GetInstance()
        {
            return _instance;
        }
    }
}
