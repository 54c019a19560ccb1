using System;

public class WelrotroSNGRequest
{
    /// <summary>
    /// Set from the server's badge check; an interstitial ad is shown only while it is true.
    /// </summary>
    public static bool canOpenInterstitialAd;

    public static void OpenInterstitialAd()
    {
        if (!canOpenInterstitialAd)
        {
            return;
        }
        throw new NotImplementedException();
    }
}
