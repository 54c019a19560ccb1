/*
 * Bridges the game to the Android activity: outgoing calls go through the activity object fetched
 * in Awake, and the native side answers by calling the public string-argument methods here by
 * name. Most outgoing calls are skipped on the iPhone player and the OS X editor, where the
 * activity object is never fetched. Login, account switch, payment and encryption requests store a
 * callback in a field, and the matching answer invokes it. Payments also keep an order ID for
 * charge tracking until success, failure or cancel clears it. WeChat and Weibo sharing can attach
 * screen captures, and the WeChat one is compressed toward 32 thousand bytes.
 */
using UnityEngine;
using System.Collections;

public class SinaGameManager : MonoBehaviour
{

    /// <summary>
    /// Set only in Awake and only off the iPhone player and OS X editor; every Java call goes
    /// through it, so methods without a platform check need it to be set.
    /// </summary>
    private AndroidJavaObject m_activity;

    private NativeManager.LoginSuc loginSuc;
    private NativeManager.SwitchAccountSuc switchAccountSuc;
    private NativeManager.PayCallBack paySuc;
    private NativeManager.GetEncryString getEncry;
    /// <summary>
    /// A counter added to the clock ticks and raised for each order code, so two codes made within
    /// one tick get different seeds.
    /// </summary>
    private int rep;
    private System.Action weixinCallBack;
    /// <summary>
    /// The order ID of the payment in flight; empty means there is none, and the charge-success
    /// report is sent only while it is set.
    /// </summary>
    private string orderid = string.Empty;

    void Awake()
    {
        // Registered to survive scene loads so that the object remains to receive native answers
        // after scene changes.
        DontDestroyManager.AddDontDestroy(gameObject);
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // The UnityPlayer class exposes the running Android activity through its static
            // currentActivity field.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    public void Login(NativeManager.LoginSuc login)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // The callback is stored only off the iPhone player and OS X editor; on those
            // platforms it is dropped and never called.
            loginSuc = login;
            m_activity.Call("Login");
        }
    }

    public void ReportUser(GameUser user)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("ReportUser", user.ToString());
        }
    }

    public bool IsLogin()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // Asks the native side synchronously, and returns false on the iPhone player and OS X
            // editor.
            return m_activity.Call<bool>("IsLogin");
        }

        return false;
    }

    public void Exit()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("Exit");
        }
    }

    public void SwitchAccount(NativeManager.SwitchAccountSuc switchAccount)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            switchAccountSuc = switchAccount;
            m_activity.Call("SwitchAccount");
        }
    }

    public void InitAdTracking()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // Starts ad tracking with the given app ID and the channel ID from NativeConstant.
            m_activity.Call("AdInit", "YOUR_AD_TRACKING_APP_ID", NativeConstant.channelId);
        }
    }

    public void RegisterAccount(string userID)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("AdRegister", userID);
        }
    }

    public void Pay(GameUser user, GameProduct product, NativeManager.PayCallBack callBack, int type = 0)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // The callback is stored before the native call so that PaySuccess or SMSPaySuccess
            // can reach it.
            paySuc = callBack;
            m_activity.Call("Pay", user.ToString(), product.ToString(), type.ToString());
            // The product's pt string must hold at least two fields separated by |, with an
            // integer second field; for a pt of x|60, the virtual amount reported is 60.
            string[] streslt = product.pt.Split('|');
            int divstr = int.Parse(streslt[1]);
            // A new order ID replaces any earlier one, so only the latest payment is tracked.
            orderid = GenerateCheckCodeNum(50);
            // The charge request is reported with the amount divided by 100, so 600 becomes 6, in
            // CNY with the source 第三方.
            TDGAVirtualCurrency.OnChargeRequest(orderid, product.productId, product.amount / 100, "CNY", divstr, "第三方");
        }
    }

    /// <summary>
    /// 生成指定位数的随机数
    /// </summary>
    /// <param name="codeCount"></param>
    /// <returns></returns>
    private string GenerateCheckCodeNum(int codeCount)
    {
        // Builds codeCount decimal digits from one seeded Random. Next never returns a negative
        // number, so n % 10 lies in 0..9, and 48 plus that value is the character 0 to 9. With
        // codeCount 50 the result is "order" followed by 50 digits, 55 characters in all.
        string code = string.Empty;
        System.Int64 iRed = System.DateTime.Now.Ticks + rep;
        rep++;
        // The seed ORs the low 32 bits of the adjusted ticks with the ticks shifted right by the
        // new rep value.
        System.Random ran = new System.Random((int)(iRed & 0xffffffff) | ((int)(iRed >> rep)));
        for (int i = 0; i < codeCount; i++)
        {
            int randomNumber = ran.Next();
            code += ((char)(48 + (ushort)(randomNumber % 10))).ToString();
        }
        return "order" + code;
    }

    public void LoginSuc(string json)
    {
        Debug.Log("===========java 通知unity LoginSuc================" + json);
        if (loginSuc != null)
        {
            loginSuc(json);
        }
    }

    /// <summary>
    /// Failure and cancel reuse the login callback with the fixed strings error and cancel, so that
    /// callback must tell them apart from a JSON reply.
    /// </summary>
    public void LoginFailed(string str)
    {
        Debug.Log("===========java 通知unity LoginFailed================" + str);
        if (loginSuc != null)
        {
            loginSuc("error");
        }
    }

    public void LoginCancel(string str)
    {
        Debug.Log("===========java 通知unity LoginCancel================" + str);
        if (loginSuc != null)
        {
            loginSuc("cancel");
        }
    }

    public void Logout(string str)
    {
        Debug.Log("===========unity 通知java Logout================" + str);
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            // On the iPhone player and the OS X editor there is no native side, so logout
            // completes locally through OnLogout.
            m_activity.Call("logout");
        } else
        {
            OnLogout(string.Empty);
        }
    }

    public void OnLogout(string str)
    {
        Debug.Log("===========java 通知unity OnLogout================" + str);
        WelroTro.Data.PlayerData.PlayerInfo.instance.LogOutCallBack();
    }

    public void PaySuccess(string str)
    {
        Debug.Log("===========java 通知unity PaySuccess================" + str);
        if (paySuc != null)
        {
            paySuc(true);
        }
        // The order ID is cleared after reporting, so a repeated success answer does not report
        // the same order twice.
        if (orderid != string.Empty)
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderid);
            orderid = string.Empty;
        }
            
    }

    public void PayFailed(string str)
    {
        Debug.Log("===========java 通知unity PayFailed================" + str);
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("支付失败", "PlayerInfoUICanvas");
        // Failure and cancel discard the order ID, so a later success answer reports nothing for
        // that order.
        orderid = string.Empty;
    }

    public void PayCancel(string str)
    {
        Debug.Log("===========java 通知unity onPayCancel================" + str);
        orderid = string.Empty;
    }

    public void InitSuccess(string str)
    {
        Debug.Log("===========java 通知unity InitSuccess================" + str);
    }

    public void InitFailed(string str)
    {
        Debug.Log("===========java 通知unity InitFailed================" + str);
    }

    public void ExitSuccess(string str)
    {
        Debug.Log("===========java 通知unity ExitSuccess================" + str);
        WelroTro.Data.PlayerData.PlayerInfo.instance.QuitGame();
    }

    public void ExitFailed(string str)
    {
        Debug.Log("===========java 通知unity ExitFailed================" + str);
    }

    public void SwitchAccountCallBack(string json)
    {
        Debug.Log("===========SwitchAccount================" + json);
        if (switchAccountSuc != null)
        {
            switchAccountSuc(json);
        }
    }

    public void GotoWBAuth()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("GotoWBAuth");
        }
    }

    public void AddLocalNotify(string json)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public void SetNotifyOpen()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public void SetNotifyClose()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
        }
    }

    public void OnBackKeyDown(string str)
    {
        Debug.Log("===========java 通知unity OnBackKeyDown================" + str);

    }

    public void GetNativeEncry(NativeManager.GetEncryString Encry)
    {
        getEncry = Encry;
        // The callback is stored on every platform, but the native request is made only off the
        // iPhone player and OS X editor.
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("GetEncryStr");
        }
    }

    public void SetNativeEncry(string str)
    {
        // The signature is stored before the callback runs so the callback can use it. The
        // callback is then dropped, so each request gets one answer.
        HttpFormData.signatureValue = str;
        if (getEncry != null)
        {
            getEncry();
        }
        getEncry = null;
    }

    public void ClearLocalNotify()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            m_activity.Call("ClearLocalPush");
        };
    }

    public void SendWeixinShare(System.Action callBack, string title, string des, string icon, int type, int messageeType, bool isslot)
    {
        // With isslot set, the screen is captured and compressed first in a coroutine; otherwise
        // the stored share message and the icon are sent at once. This path has no platform check.
        string picInfo = AssetResources.instance.weChatShareMessage;
        weixinCallBack = callBack;
        if (isslot)
        {
            StartCoroutine(CaptureScreenshotJPG(title, des, picInfo, type, messageeType));
        }
        else
        {
            m_activity.Call("shareToWeiXin", title.ToString(), des.ToString(), picInfo.ToString(), icon.ToString(), type.ToString(), messageeType.ToString());
        }
            
    }

    public void WeixinShareCallBack(string str)
    {
        Debug.Log("=========WeixinShareCallBack==============" + str);
        // Only the exact string success runs the callback, and any other answer is shown as a
        // prompt. The callback is cleared either way.
        if (str.Equals("success"))
        {
            if(weixinCallBack != null)
            {
                weixinCallBack();
            }
        }
        else
        {
            Debug.Log("====WeixinShareCallBack=====" + str);
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(str, "PlayerInfoUICanvas");
        }

        weixinCallBack = null;
    }

    public void SendWeiBoMessageControine(string _message, string _picUrl, System.Action _callBack, bool _usePicUrl)
    {
        StartCoroutine(SendWeiBoMessage(_message, _picUrl, _callBack, _usePicUrl));
    }

    IEnumerator SendWeiBoMessage(string _message,string _picUrl, System.Action _callBack, bool _usePicUrl)
    {
        // Posting needs NativeManager to allow sharing, and the player's channel value is sent as
        // the access token.
        if(NativeManager.Instance.canShareMessage)
        {
            NetLoading.GetInstance().ShowLoading();
            WWWForm _form = new WWWForm();
            _form.AddField("access_token", WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.channel);
            _form.AddField("status", _message);

            string _url = LinesDefine.WeiBoUpLoadUrlPic;
            // With a picture URL, the form carries a url field and goes to the text endpoint;
            // otherwise a PNG screen capture is attached and sent to the picture endpoint.
            if (_usePicUrl)
            {
                _form.AddField("url", _picUrl);
                _url = LinesDefine.WeiBoUpLoadUrlText;
            }
            else
            {
                // Waits for the end of the frame so the screen has been rendered before its pixels
                // are read.
                yield return new WaitForEndOfFrame();
                _form.AddBinaryData("pic", CaptureScreenshotPNG());
            }

            WWW getData = new WWW(_url, _form);
            yield return getData;

            // A transport error and a JSON reply holding an error field both show a failure
            // prompt, the second one with error and error_code. Only a reply without an error runs
            // the callback.
            if (getData.error != null)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("发送微博失败", "PlayerInfoUICanvas");
                NetLoading.GetInstance().EndLoading();
            }
            else
            {
                JSONObject _json = new JSONObject(getData.text);
                if (_json != null)
                {
                    NetLoading.GetInstance().EndLoading();
                    if (_json.HasField("error"))
                    {
                        SystemPopUpBox.GetInstance().ShowPromptInfoBg("发送微博失败:错误信息:" + _json.GetField("error") + ",ErrorCode:" + _json.GetField("error_code"), "PlayerInfoUICanvas");
                        NetLoading.GetInstance().EndLoading();
                    }
                    else
                    {
                        if(_callBack != null)
                        {
                            _callBack();
                        }
                    }
                    NetLoading.GetInstance().EndLoading();
                }
            }
        }
        else
        {
            // When sharing is not allowed, channel builds say the feature is not open, and other
            // builds ask the player to log in with a Weibo account.
            if (LinesDefine.isChannelVersion)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("此功能尚未开启", "PlayerInfoUICanvas");
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请退出游戏，使用微博账号登录", "PlayerInfoUICanvas");
            }

            NetLoading.GetInstance().EndLoading();
        }
    }

    IEnumerator CaptureScreenshotJPG(string title, string des, string icon, int type, int messageeType)
    {
        // Waits for the frame to finish rendering before reading the full screen into an RGB
        // texture.
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        
        screenShot.Apply();
        var bytes = screenShot.EncodeToJPG();
        Debug.Log("==============11111===================" + bytes.Length);
        // Sizes are counted in thousands of bytes.
        var size = bytes.Length / 1000;
        var quality = 100;
        JPGEncoder encoder = null;

        // Re-encodes with JPGEncoder at quality 100, 90 and so on down to 10, waiting one frame at
        // a time until each pass is done, for as long as the result is above 32. That makes at
        // most ten passes, because quality 0 ends the loop. A first encoding of 32 or less skips
        // the loop, and its bytes are shared unchanged.
        while (size > 32 && quality > 1)
        {
            encoder = new JPGEncoder(screenShot, quality);
            encoder.doEncoding();
            while (!encoder.isDone)
            {
                yield return null;
            }

            size = encoder.GetBytes().Length / 1000;
            quality -= 10;
            Debug.Log("============2222222============" + encoder.GetBytes().Length);
        }

        byte[] shareBytes = encoder != null ? encoder.GetBytes() : bytes;
        Destroy(screenShot);
        // The chosen bytes are turned into a string with the default text encoding and sent in the
        // image argument of shareToWeiXin.
        m_activity.Call("shareToWeiXin", title.ToString(), des.ToString(), System.Text.Encoding.Default.GetString(shareBytes), icon.ToString(), type.ToString(), messageeType.ToString());
    }
    public void CopyStringToClipboard(string text)
    {

        // Has no platform check, so it relies on m_activity having been set in Awake.
        m_activity.Call("copyText", text);
    }
    /// <summary>
    /// Callers must run this after the end of the frame, as SendWeiBoMessage does, because it reads
    /// the screen directly. With isNeedResize, the texture is resized to 400 by 400 before
    /// encoding, and the texture is destroyed once encoded.
    /// </summary>
    byte[] CaptureScreenshotPNG(bool isNeedResize = false)
    {
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        if (isNeedResize)
        {
            screenShot.Resize(400, 400);
        }
        screenShot.Apply();
        var bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        Debug.Log("CaptureScreenshot2CaptureScreenshot2=" + bytes.Length);
        return bytes;
    }

    void OnDestroy()
    {
        Debug.Log("=================OnDestroy===============");
    }

    void SetNotifyTime()
    {
        // Only players whose notify setting is 1 get the full-energy reminder.
        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerNotifiy != 1)
            return;

        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerRemainEnergy < WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMaxEnergy)
        {
            // The time to full energy is the wait for the next point plus one refill period for
            // each further missing point. With max 5, remaining 2, a period of 300 and 120 left
            // until the next point, the result is 2 × 300 + 120 = 720.
            int refillsAfterNext = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerMaxEnergy - WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerRemainEnergy - 1;
            long timeStamp = refillsAfterNext * WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.flashRefillTimer;
            timeStamp += WelroTro.Data.PlayerData.PlayerInfo.instance.GetNextGiveEnergyTime();

            PushMessageLocalData energyFullPush = new PushMessageLocalData("樱桃小丸子提醒", "您的体力已经回复满！！！", timeStamp);
            AddLocalNotify(energyFullPush.ToString());
        }
    }

    public void SMSPaySuccess(string str)
    {
        Debug.Log("===========java 通知unity SMSPaySuccess================" + str);
        // Unlike PaySuccess, the SMS receipt is recorded and, when connected, sent at once; both
        // happen only if a pay callback is registered.
        if (paySuc != null)
        {
            paySuc(true);
            SMSPayDataManager.GetInstance().AddSMSPayData(str);
            if (LinesDefine.IsConnnet)
            {
                SMSPayDataManager.GetInstance().SendSMSPay(null);
            }
           
        }
        if (orderid != string.Empty)
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderid);
            orderid = string.Empty;
        }

    }
}
