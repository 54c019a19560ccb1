using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// Bridge to the phone SDK's social functions.
    /// </summary>
    public class WelrotroSNGAndroid
    {
        private static WelrotroSNGAndroid _instance = new WelrotroSNGAndroid();
        public static WelrotroSNGAndroid GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// The SDK's invite screen, where the player picks friends to invite.
        /// </summary>
        public void invateUI(string title, string content)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("invateUI", title, content);
        }
    }
}
