using System.Collections;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Singleton holding the friend list and the recommended players; dataCome is called when a
    /// friend list reply has been read.
    /// </summary>
    public class HttpFriendDataList
    {
        public delegate void DataComeDel(bool success);

        private static HttpFriendDataList _instance = new HttpFriendDataList();
        public static HttpFriendDataList GetInstance()
        {
            return _instance;
        }

        public ArrayList friendList = new ArrayList();
        /// <summary>
        /// Null until the first recommended-players reply arrives.
        /// </summary>
        public ArrayList addFriendList;
        public DataComeDel dataCome;
    }
}
