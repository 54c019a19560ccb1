using System.Collections;
using System.Collections.Generic;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// Singleton holding the inbox; initOver is called when a reply has been read, showLevel when a
    /// help code has been accepted.
    /// </summary>
    public class HttpMessageDataList
    {
        public delegate void DataInitOver(bool success);
        public delegate void StartShowLevel();

        private static HttpMessageDataList _instance = new HttpMessageDataList();
        public static HttpMessageDataList GetInstance()
        {
            return _instance;
        }

        public ArrayList messageList = new ArrayList();
        public ArrayList helpMessageList = new ArrayList();
        public int newMessageNum;
        public DataInitOver initOver;
        public StartShowLevel showLevel;

        /// <summary>
        /// The codes of the listed messages, each as 4 bytes big-endian, for the server to mark them read.
        /// </summary>
        public byte[] GetMessageBytes()
        {
            List<byte> bytes = new List<byte>();
            foreach (HttpMessageData message in messageList)
            {
                int code = message.messageHelp != null ? message.messageHelp.messageCode
                    : message.messageAddFriend != null ? message.messageAddFriend.messageCode : message.messageGift.messageCode;
                bytes.AddRange(new byte[] { (byte)(code >> 24), (byte)(code >> 16), (byte)(code >> 8), (byte)code });
            }
            return bytes.ToArray();
        }
    }
}
