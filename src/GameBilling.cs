/*
 * Holds a static reference to the billing component, set in Awake, and exposes static helpers.
 * BuyWithiOS only writes a debug log when isOpenPlatform is true. The two result methods log the
 * string they receive. GetPlatform calls the Java method GetPlatform on the current Android
 * activity.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class GameBilling : MonoBehaviour
{
    public static GameBilling _instance;

    [DllImport("__Internal")]
    private static extern void BillingIOS(string appleItemkey, string gameItemKey, string playerID, long amount,string serverAddress1,string serverAddress2);

    /// <summary>
    /// 是否使用运营计费manager(Android)
    /// </summary>
    public static bool isOpenPlatform = true;
    void Start()
    {

    }

    void Update()
    {



    }
    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Returns the instance stored by Awake; if none exists yet, it creates one with new.
    /// </summary>
    public static GameBilling GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameBilling();
        }
        return _instance;
    }

    public static void BuyWithiOS(string appleItemkey, string gameItemKey, string playerID, long amount)
    {
        if (isOpenPlatform)
        {

            WelrotroLog.Debug("这里是Android设备!!!");
        }

    }
    void PlatformsResult(string msg)
    {
        WelrotroLog.Debug("PlatformsResult:" + msg);
    }


    void BillingIOSResult(string result)
    {
        WelrotroLog.Debug("BillingIOSResult:" + result); 
    }

    public static void GetPlatform()
    {
            // AndroidJavaClass reaches the Unity player class, so this call works only in an
            // Android player.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GetPlatform");
    }

   
}
