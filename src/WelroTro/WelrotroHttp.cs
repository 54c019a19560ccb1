using System;
using System.Collections;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Plain requests (a form posted, or a GET without one) whose answer text goes to callBack(success, text, error).
    /// </summary>
    public class WelrotroHttp
    {
        private static WelrotroHttp _instance = new WelrotroHttp();

        public static WelrotroHttp instance()
        {
            return _instance;
        }

        public void send(string url, WWWForm form, Action<bool, string, string> callBack, object userData, bool extra = true)
        {
            WelrotroEngineOld.GetInstance().StartCoroutine(WaitForResult(form == null ? new WWW(url) : new WWW(url, form), callBack));
        }

        private IEnumerator WaitForResult(WWW www, Action<bool, string, string> callBack)
        {
            yield return www;
            if (callBack != null)
            {
                callBack(www.error == null, www.error == null ? www.text : null, www.error);
            }
        }
    }
}
