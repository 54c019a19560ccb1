using System.Collections;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Singleton holding the invited players; showData is called when a reply has been read.
    /// </summary>
    public class HttpInviteFriendDataList
    {
        public delegate void StartShowInviteData(bool success);

        private static HttpInviteFriendDataList _instance = new HttpInviteFriendDataList();
        public static HttpInviteFriendDataList GetInstance()
        {
            return _instance;
        }

        public ArrayList inviteFriendList = new ArrayList();
        public StartShowInviteData showData;
    }
}
