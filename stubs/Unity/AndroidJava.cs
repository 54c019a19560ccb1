// Sign-in, billing and device stand-in: AndroidJavaClass/AndroidJavaObject as the phone's native SDK that
// SinaGameManager calls. Answers come back as the Java side sends them (UnitySendMessage to the
// "NativeManager" object) on the next frame. Login gives the local test account GAME_TEST_UID/GAME_TEST_TOKEN
// (and its name, GAME_TEST_NAME); Pay answers unpaid ("PayFailed").
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The text the last copyText put on the device clipboard.
        static string s_Clipboard;

        const string Receiver = "NativeManager";
        static bool s_LoggedIn;

        readonly string m_ClassName;

        /// <summary>
        /// The arguments are ignored here; Unity passes them to the Java constructor of the named
        /// class.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        internal static void ResetDevice()
        {
            s_Clipboard = null;
            s_LoggedIn = false;
        }

        static string Uid
        {
            get { return Environment.GetEnvironmentVariable("GAME_TEST_UID") ?? "1000000001"; }
        }

        static string Token
        {
            get { return Environment.GetEnvironmentVariable("GAME_TEST_TOKEN") ?? "2.00testtoken"; }
        }

        static string Name
        {
            get { return Environment.GetEnvironmentVariable("GAME_TEST_NAME") ?? "玩家10001"; }
        }

        // The account the SDK hands over on login: {"uid":"…","token":"…","name":"…"}.
        static string Account()
        {
            return "{\"uid\":\"" + Uid + "\",\"token\":\"" + Token + "\",\"name\":\"" + Name + "\"}";
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity is known here, and any other field gives the default
        /// value with a warning; Unity reads the real Java field and throws an AndroidJavaException
        /// when it does not exist.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            Debug.LogWarning("AndroidJavaObject: no static field " + m_ClassName + "." + fieldName);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "Login":
                    s_LoggedIn = true;
                    Answer("LoginSuc", Account());
                    break;
                case "SwitchAccount":
                    s_LoggedIn = true;
                    Answer("SwitchAccountCallBack", Account());
                    break;
                case "logout":
                    s_LoggedIn = false;
                    Answer("OnLogout", string.Empty);
                    break;
                case "Exit":
                    Answer("ExitSuccess", string.Empty);
                    break;
                case "Pay":
                    Answer("PayFailed", args.Length > 1 ? (string)args[1] : string.Empty);
                    break;
                case "GetEncryStr":
                    Answer("SetNativeEncry", Sha1Hex(Uid + ":" + Token));
                    break;
                case "copyText":
                    s_Clipboard = (string)args[0];
                    break;
                case "shareToWeiXin":
                    Answer("WeixinShareCallBack", "success");
                    break;
                // An unknown method is only logged here; in Unity the call reaches Java, and a
                // method that does not exist there throws an AndroidJavaException.
                default:
                    Debug.Log("native " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
                    break;
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "IsLogin":
                    return (T)(object)s_LoggedIn;
                case "getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "getLaunchIntentForPackage":
                    // No other app is installed on this device.
                    return default(T);
                default:
                    Debug.LogWarning("AndroidJavaObject: no stand-in for " + m_ClassName + "." + methodName);
                    return default(T);
            }
        }

        static void Answer(string method, string arg)
        {
            Engine.Post(() =>
            {
                GameObject receiver = GameObject.Find(Receiver);
                if (receiver == null)
                {
                    Debug.LogError("UnitySendMessage: object " + Receiver + " not found");
                    return;
                }
                receiver.SendMessage(method, arg);
            });
        }

        static string Sha1Hex(string text)
        {
            byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
