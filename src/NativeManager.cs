/*
 * Gives the game one entry point for native platform features through a lazily created shared
 * instance. InitNative must run first: it creates a GameObject with a SinaGameManager component,
 * and the login, account, pay, share, clipboard and notification calls all forward to it. When
 * that component is missing, some methods log a warning and others do nothing, and IsLogin returns
 * false. Results come back only through the delegates passed in. TalkingData startup and opening
 * the Weibo app work separately from SinaGameManager.
 */
using System;
using UnityEngine;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

/// <summary>
/// 游戏调用 native 层平台功能
/// </summary>
public class NativeManager
{
	/// <summary>
	/// These callback types are passed through unchanged; SinaGameManager decides when they run and
	/// what string or flag they get.
	/// </summary>
	public delegate void LoginSuc(String info);
	public delegate void PayCallBack(bool isSuc);
    public delegate void SwitchAccountSuc(String info);
	public delegate void GetEncryString ();


    /// <summary>
    /// 实例
    /// </summary>
	private static NativeManager _instance;

    /// <summary>
    /// 构造方法
    /// </summary>
    public NativeManager()
	{
    }

    /// <summary>
    /// 获取SDK 账户系统实例
    /// </summary>
    /// <returns></returns>
    public static NativeManager Instance
	{
		// The instance is built on first access. The constructor is public, so separately built
		// instances each have their own sinaGameManager, and only the one given InitNative can
		// forward calls.
		get
		{
			if (_instance == null)
			{
				_instance = new NativeManager();
			}
			return _instance;
		}
	}


	/// <summary>
	/// Null until InitNative runs; every forwarding method checks it.
	/// </summary>
	private SinaGameManager sinaGameManager;
   
    /// <summary>
    /// 初始化账号
    /// </summary>
	public void InitNative()
	{
		// Each call creates another object and replaces the reference, so calling it twice leaves
		// an earlier bridge object in the scene.
		GameObject bridgeObject = new GameObject();
		bridgeObject.name = "NativeManager";
		sinaGameManager = bridgeObject.AddComponent<SinaGameManager>();
	}

    public void InitTalkingData()
    {
        TalkingDataGA.OnStart(NativeConstant.appKey, NativeConstant.channelId);

        // GameObject.Find finds only active objects by name, so repeat calls reuse an active
        // TalkingDataManager instead of adding a second one.
        GameObject managerObject = GameObject.Find("TalkingDataManager");
        if (managerObject == null)
        {
            managerObject = new GameObject();                        
            managerObject.name = "TalkingDataManager";
            managerObject.AddComponent<TalkingDataManager>();
        }
    }

	/// <summary>
    /// 打开登录界面
    /// </summary>
    /// <param name="login"> 游戏回调方法</param>
	public void Login(LoginSuc login)
	{
		Debug.Log("=============Untiy调用微博登录方法===========");
        if (sinaGameManager != null)
        {
            // The delegate is handed to SinaGameManager and runs only if it calls back; when the
            // manager is missing, login just logs a warning.
            sinaGameManager.Login(login);
        }
        else 
        {
            Debug.LogWarning("sinaGameManager = null");
        }
        
	}

	/// <summary>
	/// 注销当前账号
	/// </summary>
	public void Logout()
	{
		Debug.Log("=============Untiy调用微博注销方法===========");
        if (sinaGameManager != null)
        {
            // Logout passes an empty string to the manager's Logout.
            sinaGameManager.Logout(string.Empty);
        }
        else
        {
            Debug.LogWarning("sinaGameManager = null");
        }
	}

    /// <summary>
    /// 上传角色信息
    /// </summary>
    /// <param name="user">角色信息</param>
    public void ReportUser(GameUser user)
    {
        // user.ToString() serializes the user to JSON for this log before the manager check, so a
        // null user throws here.
        Debug.Log("=============Untiy调用微博用户信息方法==========="+user.ToString());        
        if (sinaGameManager != null)
        {
            sinaGameManager.ReportUser(user);
        }
        else {
            Debug.LogWarning("sinaGameManager = null");
        }
    }

    /// <summary>
    /// 是否登录过
    /// </summary>
    public bool IsLogin()
    {
        Debug.Log("=============Untiy调用是否登录过方法===========");
        if (sinaGameManager != null)
        {
            return sinaGameManager.IsLogin();
        }
        else
        {
            Debug.LogWarning("sinaGameManager = null");
        }
        // Reached only when the manager is missing, so "not initialised" reads the same as "not
        // logged in".
        return false;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        Debug.Log("=============Untiy调用退出方法===========");
        if (sinaGameManager != null)
        {
            sinaGameManager.Exit();
        }
        else
        {
            Debug.LogWarning("sinaGameManager = null");
        }
    }
    
    /// <summary>
    /// 切换账号
    /// </summary>
    /// <param name="switchAccount">默认登录账号成功的回调方法</param>
    public void SwitchAccount(SwitchAccountSuc switchAccount)
    {
        Debug.Log("=============Untiy调用切换账号方法===========");
        if (sinaGameManager != null)
        {
            sinaGameManager.SwitchAccount(switchAccount);
        }
        else
        {
            Debug.LogWarning("sinaGameManager = null");
        }
    }

    /// <summary>
    /// 打开支付界面
    /// </summary>
    /// <param name="user">游戏玩家信息</param>
    /// <param name="product">购买商品信息</param>
	public void Pay(GameUser user, GameProduct product, PayCallBack call, int type = 0)
	{
		// type defaults to 0 and is passed on with the callback, which gets a success flag from
		// the manager.
		Debug.Log("=============Untiy调用支付方法===========");
        if (sinaGameManager != null)
        {
            sinaGameManager.Pay(user, product, call, type);
        }
        else
        {
            Debug.LogWarning("sinaGameManager = null");
        }
	}

    /// <summary>
    /// 调用分享类型
    /// </summary>
    /// <returns></returns>
	public int GetShareType()
	{
		// Always 2, whatever the platform or manager state.
		return 2;
	}
	public void GetNativeEncryStr(GetEncryString encry)
	{
		// With no manager, encry is never invoked and nothing is logged.
		if (sinaGameManager != null) 
		{
			sinaGameManager.GetNativeEncry(encry);
		} 
	}

    #region  微信分享
    /// <summary>
    /// 通过微信分享
    /// </summary>
    /// <param name="callback">分享成功的回调</param>
    /// <param name="title">分享 标题</param>
    /// <param name="des">分享描述</param>
    /// <param name="icon">分享图片名</param>
    /// <param name="type">平台类型 暂时无效</param>
    /// <param name="messageeType">1 图片分享 2 链接分享</param>
    public void WeixinShare(Action callback, string title, string des,  string icon, int type, int messageeType,bool isSlot = false)
	{
		Debug.Log("============WeixinShare===================");
		// In the macOS and Windows editors sharing is skipped and callback is never invoked.
		if(Application.platform!=RuntimePlatform.OSXEditor && Application.platform!=RuntimePlatform.WindowsEditor)
		{
            if (sinaGameManager != null)
            {
                sinaGameManager.SendWeixinShare(callback, title, des, icon, type, messageeType, isSlot);
            }
		}
	}
    #endregion

	public void CopyToClipBoard(string str)
	{
		Debug.Log("============CopyToClipBoard===================");
		// Same editor check as sharing: in the editor the string is not copied.
		if(Application.platform!=RuntimePlatform.OSXEditor && Application.platform!=RuntimePlatform.WindowsEditor)
        {
            if (sinaGameManager != null)
            {
                sinaGameManager.CopyStringToClipboard(str);
            }
		}
	}

	public void GotoWBAuth()
	{
        if (sinaGameManager != null)
        {
            sinaGameManager.GotoWBAuth();
        }

	}

    public void OpenLocalNotify()
    {
        if (sinaGameManager != null)
        {
            sinaGameManager.SetNotifyOpen();
        }       
    }

    public void ClolseLocalNotify()
    {
        if (sinaGameManager != null)
        {
            sinaGameManager.SetNotifyClose();
        }
    }

    public void ClearLocalNotify()
    {
        if (sinaGameManager != null)
        {
            sinaGameManager.ClearLocalNotify();
        }            
    }

    public bool canShareMessage
    {
        get 
        {
            // True only if the channel string starts with "2.0" and the channel ID equals
            // LinesDefine.WeiBoChannelId; a null channel throws.
            string channel = PlayerInfo.instance.playerData.channel;
            int cId = PlayerInfo.instance.playerData.channelID;
            return channel.StartsWith("2.0") && cId == LinesDefine.WeiBoChannelId;
        }
    }

    /// <summary>
    /// 微博分享文字+图片 (文字或图片无效为null)
    /// </summary>
    /// <param name="_message">微博文字</param>
    /// <param name="_picUrl">微博图片地址</param>
    /// <param name="_callBack">    //分享流程：启动微博 --》 点击确认按钮  --> 微博Resume成功之后的回调  </param>
    /// <param name="_usePicUrl"> _usePicUrl 是否使用传入的_picUrl，如果不适用，就使用默认的图片地址</param>
    public void SendWeiBoMessage(String _message,String _picUrl,System.Action _callBack,bool _usePicUrl)
    {
        if (sinaGameManager != null)
        {
            // All four arguments are forwarded unchanged; nothing happens without a manager.
            sinaGameManager.SendWeiBoMessageControine(_message,_picUrl,_callBack,_usePicUrl);       
        }
    }

    /// <summary>
    /// 打开新浪微博客户端
    /// </summary>
    public void OpenOtherApp()
    {
        // Outside the editor it asks the Android activity's PackageManager for a launch intent for
        // the package name below and starts it; if none exists, it opens a web page instead.
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            bool isOpen = false;
            string packageName = "com.weibo";

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject packageManager = jo.Call<AndroidJavaObject>("getPackageManager", new object[] { });
            AndroidJavaObject intent = null;
            try
            {
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", new object[] { packageName });
            }
            catch (Exception e)
            {
                // An exception sets isOpen, and here that sends the call to the browser fallback.
                isOpen = true;
            }

            if (isOpen || intent == null)
            {
                Application.OpenURL("https://www.baidu.com/");
            }
            else
            {
                jo.Call("startActivity", new object[] { intent });
            }
        }
    }


}
