using UnityEngine;

public class WelrotroSNGRequest
{
    /// <summary>
    /// Set from the server's badge check; an interstitial ad is shown only while it is true.
    /// </summary>
    public static bool canOpenInterstitialAd;

    /// <summary>
    /// Asks the phone's ad SDK for an interstitial ad.
    /// </summary>
    public static void OpenInterstitialAd()
    {
        if (!canOpenInterstitialAd)
        {
            return;
        }
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        player.GetStatic<AndroidJavaObject>("currentActivity").Call("showInterstitialAd");
    }
}
