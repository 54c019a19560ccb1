/*
 * Posts a form to the game server through Unity's WWW and reports back through a callback. The
 * request runs as a coroutine on WelrotroEngineOld, which polls every frame until the request is
 * done. It then calls serverBackResult with either the reply text or the error text.
 */
using System.Collections;
using UnityEngine;

namespace WelroTro.HttpCommand
{
    public class HttpCommandByPhp
    {
        public void HttpCommandByPHP(CommandDelegateServerBackResult serverBackResult, CommandDelegateGameCallBack gameEventCallBack, string path, HttpFormData httpFormData, string fullUrl = null)
        {
            // When fullUrl is given, it replaces the server address and path entirely.
            string url = fullUrl != null ? fullUrl : PlayerDataDefine.ServerAddress + path;
            SendForm(url, httpFormData, serverBackResult, gameEventCallBack);
        }

        public void GetGameServerAddressByPHP(CommandDelegateServerBackResult serverBackResult, CommandDelegateGameCallBack gameEventCallBack)
        {
            SendForm(PlayerDataDefine.AddressServerUrl, new HttpFormData(), serverBackResult, gameEventCallBack);
        }

        private void SendForm(string url, HttpFormData httpFormData, CommandDelegateServerBackResult serverBackResult, CommandDelegateGameCallBack gameEventCallBack)
        {
            // Every form, including the empty one for the address request, gets the signature
            // field just before sending.
            httpFormData.AddField("signatureValue", HttpFormData.signatureValue);
            WelrotroEngineOld.GetInstance().StartCoroutine(WaitForResult(new WWW(url, httpFormData.form), serverBackResult, gameEventCallBack));
        }

        private IEnumerator WaitForResult(WWW www, CommandDelegateServerBackResult serverBackResult, CommandDelegateGameCallBack gameEventCallBack)
        {
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error == null)
            {
                // gameEventCallBack is never called here; it is only handed on to
                // serverBackResult.
                serverBackResult(true, www.text, gameEventCallBack);
            }
            else
            {
                serverBackResult(false, www.error, gameEventCallBack);
            }
        }
    }
}
