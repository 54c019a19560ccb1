using System;
using System.Collections;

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

        public byte[] GetMessageBytes()
        {
            throw new NotImplementedException();
        }
    }
}
