using System;
using UnityEngine;

namespace WelroTro
{
    public class WelrotroHttp
    {
        private static WelrotroHttp _instance = new WelrotroHttp();

        public static WelrotroHttp instance()
        {
            return _instance;
        }

        public void send(string url, WWWForm form, Action<bool, string, string> callBack, object userData, bool extra = true)
        {
            throw new NotImplementedException();
        }
    }
}
