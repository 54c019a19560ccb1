using LitJson;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// Script of the first scene: starts the native bridge and analytics, asks for the game server
/// address, signs in through the platform, logs in to the game server, syncs the player, asks for
/// the shop's goods and then loads the main scene, where ChangeScene opens the map. Without a server (offline) the main scene
/// is loaded at once on the saved data.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 30;
        NativeManager.Instance.InitNative();
        NativeManager.Instance.InitTalkingData();
        LinesGameHttpByPhp.GetInstance().GetGameServerAddressByPHP(GetGameServerAddressCallBack);
    }

    void GetGameServerAddressCallBack(bool isSuccess)
    {
        if (!LinesDefine.IsConnnet)
        {
            LoadMainScene();
            return;
        }
        if (isSuccess)
        {
            NativeManager.Instance.Login(LoginCallBack);
        }
    }

    void LoginCallBack(string info)
    {
        // The SDK answers "error" or "cancel" instead of the account when sign-in did not happen.
        if (info == "error" || info == "cancel")
        {
            SystemPopUpBox.GetInstance().ShowOneBtn("登录失败", delegate()
            {
                NativeManager.Instance.Login(LoginCallBack);
            });
            return;
        }
        JsonData account = JsonMapper.ToObject(info);
        PlayerInfo.instance.playerData.channelSUID = (string)account["uid"];
        PlayerInfo.instance.playerData.channel = (string)account["token"];
        PlayerInfo.instance.playerData.channeName = (string)account["name"];
        LinesGameHttpByPhp.GetInstance().LoginGameNoTPByPHP(LoginGameCallBack);
    }

    void LoginGameCallBack(bool isSuccess)
    {
        if (isSuccess)
        {
            PlayerInfo.instance.Synchronous(SynchronousCallBack, false);
        }
    }

    void SynchronousCallBack(bool isSuccess)
    {
        PlayerInfo.instance.IsLogin = true;
        LinesGameHttpByPhp.GetInstance().GetShopListByPHP(null);
        LoadMainScene();
    }

    void LoadMainScene()
    {
        Application.LoadLevelAsync("MainScene");
    }
}
