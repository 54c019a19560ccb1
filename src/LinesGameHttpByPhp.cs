/*
 * Wraps every game request to the PHP backend, plus two calls to an external ranking service,
 * behind one singleton. Each request method fills an HttpFormData, usually with playerID, creates
 * a fresh HttpCommandByPhp and gives it an endpoint path, the form, and a
 * CommandDelegateServerBackResult bound to its paired callback, together with the caller's
 * CommandDelegateGameCallBack. The callback parses the reply with LitJson and treats status 1 as
 * success. It writes results into shared singletons such as PlayerInfo, VipDataList, MailDataList
 * and ShopDataList, shows a popup on failure, and then calls the caller's delegate with the
 * adjusted success flag.
 */
using HttpCommand = WelroTro.HttpCommand;
using UnityEngine;
using System.Collections;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using System.Collections.Generic;
using WelroTro.Data.Shop;
using System;
using WelroTro.HttpCommand.Data;
using WelroTro.Data;
using LitJson;

/// <summary>
/// Entry point for backend requests. Each request binds its callback to the instance that sent it,
/// and the post-login status check goes through GetInstance(). Red-dot listeners therefore have to
/// subscribe on the instance returned by GetInstance(); a separately constructed instance has its
/// own events and never hears that check.
/// </summary>
public class LinesGameHttpByPhp
{
    /// <summary>
    /// Public, so other instances can be built, but only the static _instance below is handed out
    /// by GetInstance, and events are per instance.
    /// </summary>
    public LinesGameHttpByPhp()
    {
    }
    /// <summary>
    /// Created by the static initializer the first time the class is used, so GetInstance never
    /// returns null and needs no locking.
    /// </summary>
    private static LinesGameHttpByPhp _instance = new LinesGameHttpByPhp();

    /// <summary>
    /// Raised to true when SynchronousByPHP sends its request and lowered again at the very end of
    /// SynchronousByPHPCallBack, after the caller has been notified. It is private, so only this
    /// class reads or writes it.
    /// </summary>
    private static bool isSynchronous = false;

    #region 公共自定义事件
    /// <summary>
    /// Every red-dot event in this region follows one pattern: a public
    /// CommandDelegateGameCheckCallBack event, plus a method that raises it with an int status.
    /// CheckServelMessageCallBack is the only caller in this class that feeds them server values.
    /// Each raiser tests for null first, so raising with no subscribers does nothing instead of
    /// throwing NullReferenceException.
    /// </summary>
    public event HttpCommand.CommandDelegateGameCheckCallBack PackageCheckCallBack;
    /// <summary>
    /// 背包红点提示检测
    /// </summary>
    /// <param name="activitStatus">Activit status.</param>
    public void PackageCheckEvent(int activitStatus)
    {
        if (PackageCheckCallBack != null)
        {
            PackageCheckCallBack(activitStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack MailCheckCallBack;
    /// <summary>
    /// 邮箱红点提示检测
    /// </summary>
    /// <param name="mailStatus">Mail status.</param>
    public void MailCheckEvent(int mailStatus)
    {
        if (MailCheckCallBack != null)
        {
            MailCheckCallBack(mailStatus);
        }
    }

    /// <summary>
    /// This parameterless overload does not raise MailCheckCallBack directly. It asks the server
    /// for every red-dot status, and the reply then raises this event and the others from
    /// CheckServelMessageCallBack. It passes a null delegate, so no caller is told when that round
    /// trip finishes.
    /// </summary>
    public void MailCheckEvent()
    {
        CheckServelMessage(null);
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack ActivityCheckCallBack;
    /// <summary>
    /// 活动红点提示检测
    /// </summary>
    /// <param name="activityStatus">Activity status.</param>
    public void ActivityCheckEvent(int activityStatus)
    {
        if (ActivityCheckCallBack != null)
        {
            ActivityCheckCallBack(activityStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack ShopCheckCallBack;
    /// <summary>
    /// 商店红点提示检测
    /// </summary>
    /// <param name="shopStatus">Shop status.</param>
    public void ShopCheckEvent(int shopStatus)
    {
        if (ShopCheckCallBack != null)
        {
            ShopCheckCallBack(shopStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack SignCheckCallBack;
    /// <summary>
    /// 签到红点提示检测
    /// </summary>
    /// <param name="signStatus">Sign status.</param>
    public void SignCheckEvent(int signStatus)
    {
        if (SignCheckCallBack != null)
        {
            SignCheckCallBack(signStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack CatCheckCallBack;
    /// <summary>
    /// 招财猫红点提示检测
    /// </summary>
    /// <param name="catStatus">Cat status.</param>
    public void CatCheckEvent(int catStatus)
    {
        if (CatCheckCallBack != null)
        {
            CatCheckCallBack(catStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack TurntableCheckCallBack;
    /// <summary>
    /// 转盘红点提示检测
    /// </summary>
    /// <param name="turntableStatus">Turntable status.</param>
    public void TurntableCheckEvent(int turntableStatus)
    {
        if (TurntableCheckCallBack != null)
        {
            TurntableCheckCallBack(turntableStatus);
        }
    }

    public event HttpCommand.CommandDelegateGameCheckCallBack FriendCheckCallBack;
    /// <summary>
    /// 好友红点提示检测
    /// </summary>
    /// <param name="friendStatus">Friend status.</param>
    public void FriendCheckEvent(int friendStatus)
    {
        if (FriendCheckCallBack != null)
        {
            FriendCheckCallBack(friendStatus);
        }
    }
    #endregion

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns>The instance.</returns>
    public static LinesGameHttpByPhp GetInstance()
    {
        // Always the eagerly created instance, so repeated calls return the same object and its
        // event subscriptions.
        return _instance;
    }

    /// <summary>
    /// 请求游戏服务器地址 
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetGameServerAddressByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // A new HttpCommandByPhp is built for this request, as in every other request method here,
        // so no command object is reused between calls.
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // The response comes back through GetGameServerAddressByPHPCallBack, and the caller's
        // delegate is passed along with it.
        httpCommand.GetGameServerAddressByPHP(new CommandDelegateServerBackResult(GetGameServerAddressByPHPCallBack), gameEventCallBack);
    }

    /// <summary>
    /// 请求服务器地址回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetGameServerAddressByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // isSuccess arrives as the transport result only. Below, the JSON status decides whether
        // the caller finally sees success; a reply with status other than 1 is turned into false.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            // status is read with an int cast instead of int.Parse, so the server has to send it
            // as a JSON number. Most other fields in this class arrive as strings and are parsed.
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // The address is stored only on status 1. Any other status leaves
                // PlayerDataDefine.ServerAddress as it was before this call.
                PlayerDataDefine.ServerAddress = (string)resultData["data"];
                try
                {
                    // Exactly "A" selects view A; any other string, including an empty one,
                    // selects view B. If reading clientVersion throws, for example because it is
                    // absent or not a string, the empty catch keeps the current view type and the
                    // address already stored above stays in place.
                    string type = (string)resultData["clientVersion"];
                    if (type == "A")
                    {
                        ViewVersonManager.instance.SetViewType(ViewVersonManager.ViewVersonType.ViewVersonA);
                    }
                    else
                    {
                        ViewVersonManager.instance.SetViewType(ViewVersonManager.ViewVersonType.ViewVersonB);
                    }

                }
                catch
                {

                }
            }
            else
            {
                // On a failing status the server puts a readable message at info.message; it is
                // shown on the PlayerInfoUICanvas popup and the caller is then told false.
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
            // IsConnnet only records that a reply arrived. It becomes true even when status is not
            // 1, so it cannot be used to tell whether the address was actually obtained.
            LinesDefine.IsConnnet = true;
        }
        else
        {
            // On transport failure the loading indicator is ended here, and IsConnnet is set false
            // before the caller is notified.
            NetLoading.GetInstance().EndLoading();
            LinesDefine.IsConnnet = false;
        }

        // The caller's delegate is optional; every callback in this class checks it for null and
        // calls it last, after all shared data has been updated.
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }



    }

    /// <summary>
    /// 登录游戏
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void LoginGameNoTPByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Builds the login form from the device's unique identifier and the stored PlayerInfo
        // data. playerVersion and systemType are fixed strings, so the server always sees the same
        // client version and platform from this build.
        string machineCode;
        machineCode = SystemInfo.deviceUniqueIdentifier;
        Debuger.Log("SystemInfo.deviceUniqueIdentifier = " + SystemInfo.deviceUniqueIdentifier);
        Debuger.Log("machineCode = " + machineCode);
        // A first-time player may still hold 0 or -1 here. The callback treats those two values as
        // "no earlier account" when it decides whether to wipe local data.
        string playerID = PlayerInfo.instance.playerData.playerID.ToString();
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("loginType", PlayerInfo.instance.playerData.loginType);
        httpFormData.AddField("playerID", playerID);
        httpFormData.AddField("equipmentID", machineCode);
        httpFormData.AddField("playerVersion", "1.0.4");
        httpFormData.AddField("systemType", "Android");
        // suid and channel are sent only when non-empty, so the server receives no field at all
        // rather than a blank value.
        if (PlayerInfo.instance.playerData.channelSUID != null && PlayerInfo.instance.playerData.channelSUID != string.Empty)
        {
            httpFormData.AddField("suid", PlayerInfo.instance.playerData.channelSUID);
        }

        if (PlayerInfo.instance.playerData.channel != null && PlayerInfo.instance.playerData.channel != string.Empty)
        {
            httpFormData.AddField("channel", PlayerInfo.instance.playerData.channel);
        }
        // -1 marks an unknown channel. LinesDefine.WeiBoChannelId is then sent instead, so
        // channelID is present in every login request.
        if (PlayerInfo.instance.playerData.channelID != -1)
        {
            httpFormData.AddField("channelID", PlayerInfo.instance.playerData.channelID.ToString());
        }
        else
        {
            httpFormData.AddField("channelID", LinesDefine.WeiBoChannelId.ToString());
        }

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // The endpoint path is relative; HttpCommandByPhp receives it with the form, and the reply
        // is routed to LoginGameNoTPByPHPCallBack along with the caller's delegate.
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(LoginGameNoTPByPHPCallBack), gameEventCallBack, "LoginGame/login/", httpFormData);
    }

    /// <summary>
    /// 请求登录验证包回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void LoginGameNoTPByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        Debuger.Log("LoginGame/login/ isSuccess = " + isSuccess + "\nresult = " + result);
        if (isSuccess)
        {

            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            //成功
            if (status == 1)
            {
                JsonData data = resultData["data"];
                PlayerData playerDataInfo = PlayerInfo.instance.playerData;
                // Local data is wiped only when a real earlier ID differs from the one the server
                // returns. For example, old 1005 and new 2001 clears it, while old 0, old -1, or
                // old 1005 with new 1005 keeps it. The clear runs before the new ID is written, so
                // ClearLocalData still sees the previous account.
                long oldID = playerDataInfo.playerID;
                // playerID comes back as a JSON string and is parsed with long.Parse. A missing or
                // non-numeric value throws out of the callback before the caller's delegate is
                // reached.
                long newId = long.Parse((string)data["playerID"]);
                if (oldID != 0 && oldID != -1 && oldID != newId)
                {
                    PlayerInfo.instance.ClearLocalData();
                }
                playerDataInfo.playerID = newId;
                try
                {
                    // payType is optional. If it is absent or not a JSON int, the exception is
                    // only logged and LinesDefine.IsPayChoose keeps whatever value it had.
                    LinesDefine.IsPayChoose = (int)data["payType"];
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }

                // After a successful login the red-dot statuses are requested at once, with no
                // caller delegate. The call goes through the singleton, so the events it raises
                // reach subscribers of GetInstance().
                GetInstance().CheckServelMessage(null);

            }
            else if (status == -20)
            {
                string downloadURL = (string)resultData["info"]["message"]["url"];
                Debug.Log("=========================url=" + downloadURL);
                UnityEngine.Object versionPrefab = Resources.Load("GameDialog/GameVersion");
                GameObject versionDialog = UnityEngine.Object.Instantiate(versionPrefab) as GameObject;
                versionDialog.transform.localPosition = new Vector3(0, 0, -100);
                versionDialog.transform.localScale = Vector3.one;
                versionDialog.GetComponent<GameVersion>().Init(downloadURL);
                isSuccess = false;
            }
            else
            {
                // Any other non-1 status shows the plain info.message string; here info.message
                // must be a string, unlike in the -20 case.
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error,
                                                              "PlayerInfoUICanvas");
                isSuccess = false;
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 获取同步数据
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void SynchronousByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, ArrayList synchronousData)
    {
        // Marks a sync as in flight. SynchronousByPHPCallBack lowers the flag again when it
        // finishes.
        isSynchronous = true;
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // access_token is filled from playerData.channel, the same value that login sends as
        // channel.
        httpFormData.AddField("access_token", PlayerInfo.instance.playerData.channel);

        // synchronousData must not be null because Count is read. An empty list sends an empty
        // data field rather than a JSON "[]"; one or more entries are serialised as a JSON array
        // by LitJson.
        if (synchronousData.Count > 0)
        {
            httpFormData.AddField("data", JsonMapper.ToJson(synchronousData));

        }
        else
        {
            httpFormData.AddField("data", string.Empty);
        }

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(SynchronousByPHPCallBack), gameEventCallBack, "SynchroDataAction/index/", httpFormData);
        // Guide data is written locally right after the request is handed off, without waiting for
        // the reply.
        GuideDataManager.instance.SaveGuideDataToLocal();
    }

    /// <summary>
    /// 请求获取同步数据回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void SynchronousByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            // Everything below runs only on transport success. A failed transport skips all local
            // updates but still notifies the caller and clears isSynchronous.
            UnityEngine.Debug.Log("SynchronousByPHPCallBack ===" + result);
            // Pending SMS payments are sent on any transport success, before the status is even
            // read, so they are sent even when the sync itself is rejected.
            SMSPayDataManager.GetInstance().SendSMSPay();
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // The raw status is stored for the guide view and reported to SynchronousDataManager,
            // together with its last sync index, before any field of the reply is applied.
            GuideViewManager.guideSynchronousstatus = status;
            SynchronousDataManager.GetInstance().SynchronousOver(status, SynchronousDataManager.GetInstance().lastSynchronousIndex);
            // -25 is the only status that skips applying data. Every other status, including
            // failing ones other than -25, goes on to read data below, so such replies still need
            // a well-formed data block.
            if (status != -25)
            {
                JsonData data = resultData["data"];
                JsonData player = data["player"];
                // The null check catches a player value sent as JSON null. Most numbers arrive as
                // strings and go through int.Parse. Used energy is reset to 0, and the shake-tree
                // free count, its maximum and its diamond cost are set to fixed 5, 5 and 10
                // instead of being read from the reply.
                if (player != null)
                {
                    PlayerData playerData = PlayerInfo.instance.playerData;
                    playerData.playerRemainEnergy = int.Parse((string)player["energyNum"]);
                    playerData.playerMaxEnergy = int.Parse((string)player["maxEnergyNum"]);
                    playerData.playerUsedEnergy = 0;
                    playerData.playerGolds = int.Parse((string)player["goldsNum"]);
                    playerData.playerDiamonds = int.Parse((string)player["diamondsNum"]);
                    playerData.playerGerms = int.Parse((string)player["germsNum"]);
                    playerData.playerVirus = int.Parse((string)player["mouldNum"]);
                    // refillTime is parsed with Convert.ToDateTime, which uses the device's
                    // current culture, so the server's date format has to be one that culture
                    // accepts.
                    playerData.energyLastGiveTime = Convert.ToDateTime((string)player["refillTime"]);
                    // luckDrawNum, luckDrawFreeTime and LuckyFreeTime are read from data itself,
                    // not from the player block, even though they are applied inside this branch.
                    playerData.ShakeTreeNumber = int.Parse((string)data["luckDrawNum"]);
                    playerData.sweepstakeGiveTime = int.Parse((string)data["luckDrawFreeTime"]);
                    playerData.ShakeTreeFreeNumber = 5;
                    playerData.ShakeTreeFreeNumberMax = 5;
                    playerData.ShakeTreeNeedDimond = 10;
                    playerData.LuckyFreeGiveTime = int.Parse((string)data["LuckyFreeTime"]);
                    playerData.loginDayNum = int.Parse((string)player["loginDayNum"]);
                    VipDataList.GetInstance().CurLv = int.Parse((string)player["vip"]);
                    playerData.fiveStarRewardStatus = int.Parse((string)player["fiveStar"]);
                }
                // Each non-empty monthCard entry at index i becomes card ID 1001 + i. For example,
                // entries ["", "12"] skip the first and add only card 1002 with value 12.
                for (int i = 0; i < data["monthCard"].Count; i++)
                {
                    if ((string)data["monthCard"][i] != string.Empty)
                    {
                        VipDataList.GetInstance().AddMyMonthlyDataByID(1001 + i, int.Parse((string)data["monthCard"][i]));
                    }
                }
                JsonData vip = data["vip"];
                // The VIP amount is parsed as a float. ReceiveReward is reallocated to the length
                // of vipStatus on every sync, so flags from a longer earlier array are dropped.
                VipDataList.GetInstance().CurExValue = float.Parse((string)vip["amount"]);
                VipDataList.GetInstance().ReceiveReward = new int[vip["vipStatus"].Count];
                for (int m = 0; m < vip["vipStatus"].Count; m++)
                {
                    VipDataList.GetInstance().ReceiveReward[m] = int.Parse((string)vip["vipStatus"][m]);
                }

                JsonData prop = data["prop"];
                if (prop != null)
                {
                    // SynchronousSuccess is called before the server props are merged in, and
                    // SetData is called once after the merge loop.
                    PropCkDataList.GetInstance().SynchronousSuccess();
                    ArrayList propCkList = PropCkDataList.GetInstance().PropCkList;
                    for (int j = 0; j < prop.Count; j++)
                    {
                        bool isHeld = false;
                        // Linear search by ItemID. A match takes the server count as BuyNumber and
                        // resets UseNumber to 0, because the server count already includes local
                        // use. A prop with no local entry goes through SetBuyNum instead. With n
                        // server props and m local ones this does up to n*m comparisons.
                        for (int k = 0; k < propCkList.Count; k++)
                        {
                            PropCkData propCk = (PropCkData)propCkList[k];
                            if (propCk.ItemID == int.Parse((string)prop[j]["propID"]))
                            {
                                propCk.BuyNumber = int.Parse((string)prop[j]["propNum"]);
                                propCk.UseNumber = 0;
                                isHeld = true;
                                break;
                            }
                        }
                        if (!isHeld)
                        {
                            PropCkDataList.GetInstance().SetBuyNum(int.Parse((string)prop[j]["propID"]), int.Parse((string)prop[j]["propNum"]));
                        }
                    }
                    PropCkDataList.GetInstance().SetData();
                }
                JsonData level = data["level"];
                if (level != null)
                {
                    // Level records are cleared before refill, so a level missing from the reply
                    // loses its local record. They are then marked synced and saved.
                    LevelRecordDataList.GetInstance().ClearLevelBestRecordData();
                    for (int d = 0; d < level.Count; d++)
                    {
                        int levelID = int.Parse((string)level[d]["levelID"]);
                        int score = int.Parse((string)level[d]["levelScore"]);
                        int star = int.Parse((string)level[d]["levelStar"]);

                        LevelRecordDataList.GetInstance().SetLevelBestRecordDataFromSynchronous(
                            levelID,
                            score,
                            star);
                    }
                    LevelRecordDataList.GetInstance().SynchronousSuccess();
                    LevelRecordDataList.GetInstance().SaveLevelBestRecordData();
                }


                JsonData copyLevel = data["copyLevel"];
                if ((copyLevel) != null)
                {
                    // The copy-level pass list is rebuilt from scratch. Every listed levelID is
                    // added with a fixed 1 and "-1", so only which levels were passed comes from
                    // the server.
                    LevelRecordDataList.GetInstance().ClearCopyLevelPassData();
                    for (int i = 0; i < copyLevel.Count; i++)
                    {
                        int copyLevelID = int.Parse((string)copyLevel[i]["levelID"]);
                        LevelRecordDataList.GetInstance().AddCopyLevelPassData(copyLevelID, 1, "-1");
                    }
                    LevelRecordDataList.GetInstance().CopyLevelSynchronousSuccess();
                }
                JsonData roles = data["role"];
                if ((roles) != null)
                {
                    // Only a player who is not logged in has the character list cleared and
                    // rebuilt from the reply. A logged-in player keeps existing entries and only
                    // gets updates and additions.
                    if (!PlayerInfo.instance.IsLogin)//未登录
                    {
                        PlayerInfo.instance.characterList.ClearCharacterList();
                    }

                    for (int j = 0; j < roles.Count; j++)
                    {
                        int roleID = int.Parse((string)roles[j]["roleID"]);
                        PlayerCharacterData character = PlayerInfo.instance.characterList.getOneByID(roleID);
                        if (character == null)
                        {
                            // newOne's result is not used, so the character is looked up again.
                            // That lookup may still be null, which the check below covers. A newly
                            // created role other than 0 is also cached while logged in.
                            PlayerInfo.instance.characterList.newOne(roleID);
                            character = PlayerInfo.instance.characterList.getOneByID(roleID);
                            if (PlayerInfo.instance.IsLogin && character != null && roleID != 0)
                            {
                                PlayerInfo.instance.characterList.SetCacheCharacterData(character);
                            }
                        }
                        if (character != null)
                        {
                            character.level = int.Parse((string)roles[j]["roleLevel"]);
                            character.starLevel = int.Parse((string)roles[j]["roleStar"]);
                            // fightStatus "1" means fighting; any other number means not fighting.
                            character.isFighting = int.Parse((string)roles[j]["fightStatus"]) == 1 ? true : false;
                        }
                    }
                    // Set whenever a role block is present, even an empty one.
                    PlayerInfo.instance.characterList.isNewChange = true;
                }

                JsonData story = data["story"];
                if ((story) != null)
                {
                    // Each story entry is a two-element array [kind, id], both as strings. Kind 0
                    // sets guideID, and the last kind-0 entry wins. For example,
                    // [["0","3"],["1","7"]] gives guideID 3; with no kind-0 entry guideID stays 0.
                    // guideID goes to SetGuideData together with the sync status.
                    int guideID = 0;
                    int firstid = -1;
                    int secondid = -1;
                    int thridid = -1;
                    for (int i = 0; i < story.Count; i++)
                    {
                        JsonData storyEntry = story[i];
                        if (int.Parse((string)storyEntry[0]) == 0)
                        {
                            guideID = int.Parse((string)storyEntry[1]);
                        }
                        if (int.Parse((string)storyEntry[0]) == 1)
                        {
                            firstid = int.Parse((string)storyEntry[1]);
                        }
                        if (int.Parse((string)storyEntry[0]) == 2)
                        {
                            secondid = int.Parse((string)storyEntry[1]);
                        }
                        if (int.Parse((string)storyEntry[0]) == 3)
                        {
                            thridid = int.Parse((string)storyEntry[1]);
                        }
                    }
                    GuideDataManager.instance.SetGuideData(guideID, status);
                }
                JsonData energyMark = data["energyMark"];
                if ((energyMark) != null)
                {
                    // All five energy values are copied straight onto playerData. The counts and
                    // second values are parsed from strings, while hourEnergy and dayEnergy are
                    // kept as strings.
                    int allEneryLeftCount = int.Parse((string)energyMark["energyNum"]);
                    int infiniteEneryLeftTime = int.Parse((string)energyMark["hourEnergySeconds"]);
                    int doubleEneryLeftTime = int.Parse((string)energyMark["dayEnergySeconds"]);
                    string infiniteEneryTime = (string)energyMark["hourEnergy"];
                    string doubleEneryTime = (string)energyMark["dayEnergy"];
                    PlayerInfo.instance.playerData.doubleEneryLeftTime = doubleEneryLeftTime;
                    PlayerInfo.instance.playerData.allEneryLeftCount = allEneryLeftCount;
                    PlayerInfo.instance.playerData.infiniteEneryLeftTime = infiniteEneryLeftTime;
                    PlayerInfo.instance.playerData.doubleEneryTime = doubleEneryTime;
                    PlayerInfo.instance.playerData.infiniteEneryTime = infiniteEneryTime;
                    Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" + doubleEneryLeftTime + "   " + allEneryLeftCount + "  " + infiniteEneryLeftTime);
                }
            }
            else
            {
                // Status -25 reaches here, so the caller is told false even though the transport
                // succeeded.
                isSuccess = false;
            }
            // Only status 1 runs the guide character check. Every other status, including -25 and
            // non-1 statuses that still applied data, logs info.message and reloads level data
            // through ChangeScene.RefreshLevelData. For those other statuses isSuccess is left as
            // it was.
            if (status == 1)
            {
                GuideDataManager.instance.CheckGuideCharacterIsGet();
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                Debug.Log("同步出现异常" + error);
                ChangeScene.RefreshLevelData();

            }

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
        // The flag is lowered only after the caller's delegate has run.
        isSynchronous = false;
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetLevelUpByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int role)
    {

        // Level-up sends only the player and the role ID; the server decides the cost and the
        // result. The reply carries nothing that is applied locally.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("roleID", role);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // The fifth argument is null here, whereas the ranking requests pass a full URL in this
        // position together with an empty path.
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetLevelUpCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/upPlayerRoleLevel/",
                                     httpFormData,
                                     null);
    }

    /// <summary>
    /// 返回角色升级
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetLevelUpCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // Any status other than 1 shows info.message and reports false. Success applies
            // nothing locally, so the caller has to refresh role data itself, for example through
            // a sync.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@" + isSuccess);

            };
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 角色进阶
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetStarUpByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int role)
    {
        // Star-up request; same shape as level-up but a different endpoint.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("roleID", role);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetStarUpCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/starUpLevel/",
                                     httpFormData,
                                     null);
    }

    /// <summary>
    /// 返回角色进阶
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetStarUpCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Same status handling as GetLevelUpCallBack: only a failure has any visible effect here.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 获取合成角色
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetNewRoleByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int propID)
    {
        // Combines a role from the given prop. Only the prop ID and player are sent.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("propID", propID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetNewRoleCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/syntheticRole/",
                                     httpFormData,
                                     null);
    }
    /// <summary>
    /// 获取合成角色
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetNewRoleCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // On success nothing is read from the reply. The new role reaches local data only through
        // a later sync.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 获取角色升级 进阶 所需道具
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetBuyItemByPHP(CommandDelegateGameCallBack gameEventCallBack, ArrayList array)
    {
        // The foreach casts each element to BuyItemData to log its shop ID and count, so the list
        // may hold only that type.
        foreach (BuyItemData sd in array)
        {
            Debug.Log("#################" + sd.shopID + "   " + sd.shopNum);
        }
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // propArr is sent only when there is at least one item. An empty list sends just playerID,
        // and the server sees no propArr field at all.
        if (array != null && array.Count > 0)
        {
            httpFormData.AddField("propArr", JsonMapper.ToJson(array));
        }
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetBuyItemCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/buyRoleUpMaterial/",
                                     httpFormData,
                                     null);
    }
    /// <summary>
    /// 获取角色升级 进阶 回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetBuyItemCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        // Material purchase result: status 1 keeps isSuccess, anything else shows the server
        // message and reports false.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 获得好友列表的 suid
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetFriendListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // This request goes to an external ranking URL instead of a game-server path: the path
        // argument is empty and the full URL is the fifth argument. access_token again carries
        // playerData.channel. rank_key, rank_group, scope and my_rank are fixed numbers.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("access_token", PlayerInfo.instance.playerData.channel);
        httpFormData.AddField("appkey", "YOUR_WEIBO_APP_KEY");  //应用ID
        httpFormData.AddField("rank_key", 2);//好友列表的参数2
        httpFormData.AddField("rank_group", 1);//默认1
        httpFormData.AddField("scope", 0);  // 公开public还是不公开private
        httpFormData.AddField("my_rank", 1);//是否返回自己的排名信息 ， 用于显示（scope），
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        string httpUrl = "https://m.game.weibo.cn/api/mgp/rank/show?";
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetFriendListByPHPCallBack),
                                     gameEventCallBack,
                                     string.Empty,
                                     httpFormData,
                                     httpUrl);

        UnityEngine.Debug.Log("==========================================================================================================================================");
    }
    /// <summary>
    /// 获得好友列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetFriendListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // This reply has no status field, so any transport success is parsed directly. Friendlist
        // is cleared first, and the whole parse sits in one try, so a failure part way leaves only
        // the friends read before it while the caller still sees true.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            FriendDataList.GetInstance().Friendlist.Clear();
            try
            {
                // my_rank describes the player themself. It is filled first and stored as
                // MyFriend, separate from the list of friends.
                JsonData myRank = resultData["my_rank"];
                FriendData myData = new FriendData();
                JsonData myUser = myRank["user"];
                JsonData myUserID = myUser["id"];
                // The user ID is turned into text and parsed as long, so it works whether the
                // service sends it as a number or as a string.
                myData.Item_Suid = long.Parse(myUserID.ToString());
                myData.Item_Name = (string)myUser["name"];
                // order is cast as int, so it must be a JSON number; a string here throws and ends
                // the parse.
                myData.Item_Rank = (int)myRank["order"];
                myData.Item_IconFileName = (string)myUser["avatar_large"];

                int star = 0;
                // ex holds the star count as text. TryParse leaves Star at FriendData's default
                // when the text is not a number.
                string stars = (string)myRank["ex"];
                if (int.TryParse(stars, out star))
                {
                    myData.Star = star;
                }

                // The score string packs the passed level in front of a six-digit score. For
                // example, "12000345" gives level 12 and score 345. A string of six characters or
                // fewer leaves both fields at their defaults.
                string levelAndScore = (string)myRank["score"];
                if (levelAndScore.Length > 6)
                {
                    string levelStr = levelAndScore.Substring(0, levelAndScore.Length - 6);
                    string scoreStr = levelAndScore.Substring(levelAndScore.Length - 6, 6);
                    myData.Item_PassLevel = int.Parse(levelStr);
                    myData.Score = int.Parse(scoreStr);
                }

                FriendDataList.GetInstance().MyFriend = myData;

                JsonData ranks = resultData["ranks"];


                FriendData fd;
                // Each rank entry is parsed with the same rules as my_rank, and friends are added
                // in the order the service returns them.
                for (int i = 0; i < ranks.Count; i++)
                {
                    fd = new FriendData();
                    JsonData userID = ranks[i]["user"]["id"];
                    fd.Item_Suid = long.Parse(userID.ToString());
                    fd.Item_Name = (string)ranks[i]["user"]["name"];
                    fd.Item_Rank = (int)ranks[i]["order"];
                    fd.Item_IconFileName = (string)ranks[i]["user"]["avatar_large"];

                    star = 0;
                    stars = (string)ranks[i]["ex"];
                    if (int.TryParse(stars, out star))
                    {
                        fd.Star = star;
                    }

                    levelAndScore = (string)ranks[i]["score"];
                    if (levelAndScore.Length > 6)
                    {
                        string levelStr = levelAndScore.Substring(0, levelAndScore.Length - 6);
                        string scoreStr = levelAndScore.Substring(levelAndScore.Length - 6, 6);
                        fd.Item_PassLevel = int.Parse(levelStr);
                        fd.Score = int.Parse(scoreStr);
                    }
                    UnityEngine.Debug.Log("==========================" + levelAndScore + " " + fd.Item_PassLevel + "   " + fd.Score);
                    FriendDataList.GetInstance().Friendlist.Add(fd);

                }
            }
            catch (Exception e)
            {
                WelrotroLog.Debug(e.ToString());
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    /// <summary>
    /// 赠送赠送体力，
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void SendPhysicalByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, string sendSUID, int type)
    {

        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("senderID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("suid", sendSUID);
        httpFormData.AddField("type", type);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(SendPhysicalByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/sendFriendMail/",
                                     httpFormData);
    }
    public void SendPhysicalByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                isSuccess = false;
            };
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 获取所有发送赠送的记录，
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetSendMailMarkByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {

        // Fetches the player's sent-gift and request records so the friend list can be marked.
        // Friendlist has to be filled first, normally by GetFriendListByPHP.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetSendMailMarkByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/GetSendMailMark/",
                                     httpFormData);
    }
    /// <summary>
    /// 获取所有发送赠送的记录
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetSendMailMarkByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                try
                {
                    JsonData data = resultData["data"];
                    JsonData MarkList = data["MarkList"];
                    FriendData fd = null;
                    JsonData AskFor = data["AskFor"];
                    // For each friend the loop walks MarkList until it finds a matching
                    // accepter_suid. A match sets the flag and stops; each non-match sets false,
                    // so the flag ends true only when the friend appears. With an empty MarkList
                    // the inner loop never runs and every flag keeps its earlier value.
                    for (int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++)
                    {
                        for (int j = 0; j < MarkList.Count; j++)
                        {
                            fd = (FriendData)FriendDataList.GetInstance().Friendlist[i];
                            long accepterSuid = long.Parse(MarkList[j]["accepter_suid"].ToString());
                            if (fd.Item_Suid == accepterSuid)
                            {
                                fd.Item_IsSendPhysical = true;
                                break;
                            }
                            else
                            {
                                fd.Item_IsSendPhysical = false;
                            }
                        }
                    }

                    // Same scan over AskFor for the ask flag. The field compared is also
                    // accepter_suid, and an empty AskFor likewise leaves the flags unchanged.
                    for (int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++)
                    {
                        for (int j = 0; j < AskFor.Count; j++)
                        {
                            fd = (FriendData)FriendDataList.GetInstance().Friendlist[i];
                            long accepterSuid = long.Parse(AskFor[j]["accepter_suid"].ToString());
                            if (fd.Item_Suid == accepterSuid)
                            {
                                fd.Item_IsAskPhysical = true;
                                break;
                            }
                            else
                            {
                                fd.Item_IsAskPhysical = false;
                            }
                        }
                    }

                    // CloseStatus 1 means aid is accepted and 2 means it is not; any other value
                    // leaves IsAccept unchanged. These codes match the type values sent by
                    // UpdateFriendStatusByPHP.
                    int CloseStatus = int.Parse(data["CloseStatus"].ToString());
                    if (CloseStatus == 1)
                    {
                        FriendDataList.GetInstance().IsAccept = true;
                    }
                    else if (CloseStatus == 2)
                    {
                        FriendDataList.GetInstance().IsAccept = false;
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                // Failure shows a fixed message rather than the server's own message.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("获取发送邮件列表 失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 获得自己的排名列表的 suid
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetMyRankByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Same external service and access_token as the friend list, but a different URL and
        // without my_rank, so only the ranks array is read.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("access_token", PlayerInfo.instance.playerData.channel);
        httpFormData.AddField("appkey", "YOUR_WEIBO_APP_KEY");  //应用ID
        httpFormData.AddField("rank_key", 2);//好友列表的参数2
        httpFormData.AddField("rank_group", 1);//默认1
        httpFormData.AddField("scope", 0);  // 公开public还是不公开
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        string httpUrl = "https://m.game.weibo.cn/api/mgp/rank/my_rank?";
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetMyRankByPHPCallBack),
                                     gameEventCallBack,
                                     string.Empty,
                                     httpFormData,
                                     httpUrl);
    }
    /// <summary>
    /// 获取我的排名列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetMyRankByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);

            // MyRanklist is cleared before parsing. Ranks come from list position rather than the
            // service's order field, so the first entry gets rank 1 and the second rank 2.
            FriendDataList.GetInstance().MyRanklist.Clear();
            try
            {
                JsonData ranks = resultData["ranks"];
                FriendData fd;
                for (int i = 0; i < ranks.Count; i++)
                {
                    fd = new FriendData();
                    JsonData userID = ranks[i]["user"]["id"];
                    fd.Item_Suid = long.Parse(userID.ToString());
                    fd.Item_Name = (string)ranks[i]["user"]["name"];
                    fd.Item_Rank = i + 1;   //Order的大小排序测试是错误的，这里改为list顺序
                    fd.Item_IconFileName = (string)ranks[i]["user"]["avatar_large"];
                    // Same packing as the friend list: the last six digits are the score and the
                    // rest is the level.
                    string levelAndScore = (string)ranks[i]["score"];
                    if (levelAndScore.Length > 6)
                    {
                        string levelStr = levelAndScore.Substring(0, levelAndScore.Length - 6);
                        string scoreStr = levelAndScore.Substring(levelAndScore.Length - 6, 6);
                        fd.Item_PassLevel = int.Parse(levelStr);
                        fd.Score = int.Parse(scoreStr);
                    }
                    UnityEngine.Debug.Log("==========================" + levelAndScore + " " + fd.Item_PassLevel + "   " + fd.Score);
                    FriendDataList.GetInstance().MyRanklist.Add(fd);
                }
            }
            catch (Exception e)
            {
                WelrotroLog.Debug(e.ToString());
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }


    }

    #region 活动 邮件
    /// <summary>
    /// 获得活动/商品列表的 
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetActivityListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Fetches activities and activity goods from one endpoint; the callback turns both into
        // ActivityList entries.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetActivityListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/getActivitList/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得活动/商品列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetActivityListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // ActivityList is cleared only on status 1 and is then refilled with activities
                // first and goods second. Each half has its own try, so a failure in one keeps the
                // entries it already added and still lets the other half run.
                ActivityDataList.GetInstance().ActivityList.Clear();
                JsonData data = resultData["data"];

                //活动
                try
                {
                    JsonData activity = data["activity"];
                    ActivityData ad = null;
                    for (int i = 0; i < activity.Count; i++)
                    {
                        // The numeric Type picks one of eight ActivityData subclasses, and the
                        // same number is stored again on Activity_Type below.
                        ActivityData.ActivityType type = (ActivityData.ActivityType)(int.Parse((string)activity[i]["Type"]));
                        if (type == ActivityData.ActivityType.Type_Chengqi)
                        {
                            ad = new ActivityChengqiData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Hualun)
                        {
                            ad = new ActivityHualunData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Task)
                        {
                            ad = new ActivityTaskData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Recharge)
                        {
                            ad = new ActivityRechargeData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Monthly)
                        {
                            ad = new ActivityMonthlyData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Login)
                        {
                            ad = new ActivityLoginRewardData();
                        }
                        else if (type == ActivityData.ActivityType.Type_ShakeTree)
                        {
                            ad = new ActivityShakeTreeData();
                        }
                        else if (type == ActivityData.ActivityType.Type_Notice)
                        {
                            ad = new ActivityNotice();
                        }
                        ad.Activity_ID = int.Parse((string)activity[i]["id"]);
                        ad.Activity_Type = (ActivityData.ActivityType)(int.Parse((string)activity[i]["Type"]));
                        ad.Activity_Name = (string)activity[i]["Name"];
                        ad.Activity_Description = (string)activity[i]["Description"];
                        ad.Activity_FunButtonText = (string)activity[i]["FunButtonText"];
                        ad.Activity_OpenURL = (string)activity[i]["OpenURL"];
                        ad.Activity_Status = int.Parse((string)activity[i]["status"]);
                        ad.Activity_IsFinish = int.Parse((string)activity[i]["resultStatus"]);

                        // IconFileName is pipe-separated as image|icon, with an optional third
                        // part for the prefab. For example, "a|b" gives image a, icon b and an
                        // empty prefab name, while "a|b|c" sets prefab c. Fewer than two parts
                        // throws and ends the activity loop.
                        string iconFileNames = (string)activity[i]["IconFileName"];
                        string[] iconFileArray = iconFileNames.Split('|');
                        ad.Activity_ImageFileName = iconFileArray[0];
                        ad.Activity_IconFileName = iconFileArray[1];
                        if (iconFileArray.Length > 2)
                        {
                            ad.Activity_PrefabFilaName = iconFileArray[2];
                        }
                        else
                        {
                            ad.Activity_PrefabFilaName = string.Empty;
                        }

                        ActivityDataList.GetInstance().ActivityList.Add(ad);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
                //物品列表
                try
                {
                    JsonData Goods = data["Goods"];
                    ActivityData sc;
                    for (int i = 0; i < Goods.Count; i++)
                    {
                        // Each goods row becomes an ActivityShop tagged Type_Shop that wraps an
                        // ActivityShopData of Type_Activity. sc and acd are the same object seen
                        // as the base and the derived type.
                        sc = new ActivityShop();
                        ActivityShop acd = (ActivityShop)(sc);
                        acd.Activity_Type = ActivityData.ActivityType.Type_Shop;
                        acd.activityShopData = new ActivityShopData();
                        acd.activityShopData.Item_Type = ShopType.Type_Activity;
                        acd.activityShopData.Item_Id = int.Parse((string)Goods[i]["id"]);
                        acd.activityShopData.Item_Name = (string)Goods[i]["Name"];
                        sc.Activity_Name = acd.activityShopData.Item_Name;
                        acd.activityShopData.Item_Description = (string)Goods[i]["Description"];
                        acd.Activity_Status = int.Parse((string)Goods[i]["status"]);

                        acd.activityShopData.Item_SpendData = new SpendData();
                        // Prices arrive as integer strings and money is given in cents. Diamond
                        // wins over gold, and gold over money. For example, Diamond "0", Gold "0",
                        // Money "600" gives Type_Money with value 6. If all three are 0, SpendData
                        // keeps its defaults.
                        float diamondNum = int.Parse((string)Goods[i]["Diamond"]);
                        float goldNum = int.Parse((string)Goods[i]["Gold"]);
                        float moneyNum = int.Parse((string)Goods[i]["Money"]);
                        moneyNum /= 100;//分转为元
                        if (diamondNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Diamond;
                            acd.activityShopData.Item_SpendData.Value = diamondNum;
                        }
                        else if (goldNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Gold;
                            acd.activityShopData.Item_SpendData.Value = goldNum;
                        }
                        else if (moneyNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Money;
                            acd.activityShopData.Item_SpendData.Value = moneyNum;
                        }
                        acd.activityShopData.Item_AppleID = (string)Goods[i]["AppleID"];
                        string shopIconFileNames = (string)Goods[i]["IconFileName"];
                        // IconFileName must have at least three pipe parts, in the order image,
                        // line, icon; fewer throws and ends the goods loop.
                        string[] shopArray = shopIconFileNames.Split('|');
                        acd.activityShopData.Item_ImageFileName = shopArray[0];
                        acd.activityShopData.Item_LineFileName = shopArray[1];
                        acd.activityShopData.Item_IconFileName = shopArray[2];


                        shopIconFileNames = (string)Goods[i]["PropID"];
                        shopArray = shopIconFileNames.Split('|');
                        // PropID and PropCount are parallel pipe lists. For example, "3|7" and
                        // "1|5" give IDs [3,7] and counts [1,5]. Any non-numeric part throws from
                        // int.Parse and ends the goods loop.
                        acd.activityShopData.Item_PropID = Array.ConvertAll(shopArray, s => int.Parse(s));
                        shopIconFileNames = (string)Goods[i]["PropCount"];
                        shopArray = shopIconFileNames.Split('|');
                        acd.activityShopData.Item_PropCount = Array.ConvertAll(shopArray, s => int.Parse(s));
                        ActivityDataList.GetInstance().ActivityList.Add(sc);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求活动列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 获得背包列表的 
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetPackageListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Posts to the same endpoint as GetActivityListByPHP. Only the callback differs, and it
        // keeps just the goods part of the reply.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetPackageListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/getActivitList/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得背包列
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetPackageListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // Clears the whole ActivityList, so activities loaded earlier by
                // GetActivityListByPHPCallBack are dropped and only goods remain afterwards.
                ActivityDataList.GetInstance().ActivityList.Clear();
                JsonData data = resultData["data"];

                //物品列表
                try
                {
                    JsonData Goods = data["Goods"];
                    ActivityData sc;
                    for (int i = 0; i < Goods.Count; i++)
                    {
                        sc = new ActivityShop();
                        ActivityShop acd = (ActivityShop)(sc);
                        acd.Activity_Type = ActivityData.ActivityType.Type_Shop;
                        acd.activityShopData = new ActivityShopData();
                        acd.activityShopData.Item_Type = ShopType.Type_Activity;
                        acd.activityShopData.Item_Id = int.Parse((string)Goods[i]["id"]);
                        acd.activityShopData.Item_Name = (string)Goods[i]["Name"];
                        acd.activityShopData.Item_Description = (string)Goods[i]["Description"];
                        acd.Activity_Status = int.Parse((string)Goods[i]["status"]);

                        acd.activityShopData.Item_SpendData = new SpendData();
                        // Same price rule as the activity list: the first positive price among
                        // diamond, gold and money decides the spend type, with money converted
                        // from cents.
                        float diamondNum = int.Parse((string)Goods[i]["Diamond"]);
                        float goldNum = int.Parse((string)Goods[i]["Gold"]);
                        float moneyNum = int.Parse((string)Goods[i]["Money"]);
                        moneyNum /= 100;//分转为元
                        acd.activityShopData.Item_AppleID = (string)Goods[i]["AppleID"];
                        if (diamondNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Diamond;
                            acd.activityShopData.Item_SpendData.Value = diamondNum;
                        }
                        else if (goldNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Gold;
                            acd.activityShopData.Item_SpendData.Value = goldNum;
                        }
                        else if (moneyNum > 0)
                        {
                            acd.activityShopData.Item_SpendData.Types = SpendType.Type_Money;
                            acd.activityShopData.Item_SpendData.Value = moneyNum;
                        }

                        string shopIconFileNames = (string)Goods[i]["IconFileName"];
                        string[] shopArray = shopIconFileNames.Split('|');
                        acd.activityShopData.Item_ImageFileName = shopArray[0];
                        acd.activityShopData.Item_LineFileName = shopArray[1];
                        acd.activityShopData.Item_IconFileName = shopArray[2];


                        shopIconFileNames = (string)Goods[i]["PropID"];
                        shopArray = shopIconFileNames.Split('|');
                        acd.activityShopData.Item_PropID = Array.ConvertAll(shopArray, s => int.Parse(s));
                        shopIconFileNames = (string)Goods[i]["PropCount"];
                        shopArray = shopIconFileNames.Split('|');
                        acd.activityShopData.Item_PropCount = Array.ConvertAll(shopArray, s => int.Parse(s));
                        ActivityDataList.GetInstance().ActivityList.Add(sc);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求活动列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }

        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }
    /// <summary>
    /// 获得好友邮件列表 
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetFriendMailListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Friend mail is matched against FriendDataList in the callback, so the friend list should
        // be loaded before this is sent.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetFriendMailListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/getFriendMailList/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得好友邮件列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetFriendMailListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData maillist = resultData["data"];
                MailDataList.GetInstance().FriendMaillist.Clear();
                // A mail is kept only when sender_suid is non-empty and the sender is already in
                // FriendDataList. If the friend list is empty, every mail is dropped while the
                // caller is still told success.
                for (int i = 0; i < maillist.Count; i++)
                {
                    if (maillist[i]["sender_suid"].ToString() == string.Empty)
                    {
                        continue;
                    }
                    FriendMailData fmd = new FriendMailData();
                    fmd.Item_ID = int.Parse((string)maillist[i]["id"]);
                    int friendType = int.Parse((string)maillist[i]["friendType"]);
                    // friendType 1 maps to a gift sent to the player and 2 to a request; any other
                    // value keeps FriendMailData's default state.
                    if (friendType == 1)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_SendMe;
                    }
                    else if (friendType == 2)
                    {
                        fmd.Item_MailStatus = MailData.MailState.State_RequestMe;
                    }
                    fmd.Item_MailContent = (string)maillist[i]["mailContent"];
                    long senderSuid = long.Parse((string)maillist[i]["sender_suid"]);
                    FriendData sender = FriendDataList.GetInstance().GetFriendDataBySUID(senderSuid);
                    if (sender == null)
                    {
                        continue; //好友里面没有的不发过来显示
                    }
                    else
                    {
                        fmd.Friend = sender;
                    }

                    MailDataList.GetInstance().FriendMaillist.Add(fmd);

                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求好友邮件列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    /// <summary>
    /// 忽略好友邮件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void IgnoreFriendMailByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // mailID 0, the default, means all mails. No MailID field is sent and the reply goes to
        // AllIgnoreFriendMailByPHPCallBack, which empties the local list. A non-zero ID goes to
        // IgnoreFriendMailByPHPCallBack, which changes no local data.
        if (mailID != 0)
        {
            httpFormData.AddField("MailID", mailID);
        }

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        if (mailID == 0)
        {
            httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(AllIgnoreFriendMailByPHPCallBack),
                                         gameEventCallBack,
                                         "PlayerFriendAction/deleteFriendMail/",
                                         httpFormData);
        }
        else
        {
            httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(IgnoreFriendMailByPHPCallBack),
                                         gameEventCallBack,
                                         "PlayerFriendAction/deleteFriendMail/",
                                         httpFormData);
        }

    }
    /// <summary>
    /// 单个忽略好友邮件
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void IgnoreFriendMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // A single-mail ignore changes nothing locally on success. Failure shows a fixed
            // message and reports false.
            if (status == 1)
            {

            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求忽略失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 忽略所有好友邮件
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void AllIgnoreFriendMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // Ignoring all mails empties the local friend mail list only after the server
                // confirms with status 1.
                MailDataList.GetInstance().FriendMaillist.Clear();

            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求忽略失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 同意好友邮件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void AgreeFriendMailByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // As with ignore, mailID 0 omits the MailID field; here the same callback handles both
        // cases.
        if (mailID != 0)
        {
            httpFormData.AddField("MailID", mailID);
        }
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(AgreeFriendMailByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/agreeReplyMail/",
                                     httpFormData);
    }
    /// <summary>
    /// 回复邮件 返回
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void AgreeFriendMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {

            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }


    /// <summary>
    /// Claims the energy from one friend mail, or sends no MailID when mailID is 0. The local list
    /// and energy are not changed by the callback.
    /// </summary>
    public void ReceiveFriendMailByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int mailID = 0)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        if (mailID != 0)
        {
            httpFormData.AddField("MailID", mailID);
        }
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveFriendMailByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/receiveMailEnergy/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取邮件 返回
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveFriendMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取所有能领取的邮件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void AllReceiveFriendMailByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Claims every claimable friend mail in one call; the reply also carries the updated mail
        // list and the energy gained.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(AllReceiveFriendMailByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/receiveAndReturn/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取所有能领取的邮件 返回
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void AllReceiveFriendMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                try
                {
                    // data.MailList replaces the friend mail list with the mails still pending. It
                    // uses the same friendType mapping and friend-membership filter as
                    // GetFriendMailListByPHPCallBack. A parse failure after the clear leaves a
                    // partial list and skips the energy credit, while the caller still sees
                    // success.
                    JsonData data = resultData["data"];
                    MailDataList.GetInstance().FriendMaillist.Clear();
                    JsonData maillist = data["MailList"];
                    for (int i = 0; i < maillist.Count; i++)
                    {
                        FriendMailData fmd = new FriendMailData();
                        fmd.Item_ID = int.Parse((string)maillist[i]["id"]);
                        int friendType = int.Parse((string)maillist[i]["friendType"]);
                        if (friendType == 1)
                        {
                            fmd.Item_MailStatus = MailData.MailState.State_SendMe;
                        }
                        else if (friendType == 2)
                        {
                            fmd.Item_MailStatus = MailData.MailState.State_RequestMe;
                        }
                        fmd.Item_MailContent = (string)maillist[i]["mailContent"];
                        long senderSuid = long.Parse((string)maillist[i]["sender_suid"]);
                        FriendData sender = FriendDataList.GetInstance().GetFriendDataBySUID(senderSuid);
                        if (sender == null)
                        {
                            continue; //好友里面没有的不发过来显示
                        }
                        else
                        {
                            fmd.Friend = sender;
                        }
                        MailDataList.GetInstance().FriendMaillist.Add(fmd);
                    }
                    // Num must be a JSON number, because it is cast rather than parsed. It is
                    // credited under prop ID 16.
                    int energyNum = (int)data["Num"]; //体力
                    PlayerInfo.instance.AddInfoDataByPropID(16, energyNum);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 更新接受不接受援助
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="isAccept"></param>
    public void UpdateFriendStatusByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, bool isAccept)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // true is sent as type 1 and false as type 2, the same codes GetSendMailMarkByPHPCallBack
        // reads back as CloseStatus.
        if (isAccept == true)
        {
            httpFormData.AddField("type", 1);
        }
        else
        {
            httpFormData.AddField("type", 2);
        }
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(UpdateFriendStatusByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerFriendAction/updateFriendStatus/",
                                     httpFormData);
    }

    /// <summary>
    /// 更新接受不接受援助 返回
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void UpdateFriendStatusByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Status check only; FriendDataList.IsAccept is not updated here, so the new setting
        // appears locally after the next GetSendMailMarkByPHP.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {

            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }


    /// <summary>
    /// 获得邮件列表 
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetMailListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetMailListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerMailAction/getSystemMailList/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得邮件列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetMailListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // System mail list is rebuilt from scratch on status 1; any other status leaves
                // the old list untouched.
                MailDataList.GetInstance().Maillist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    MailData md = new MailData();
                    md.Item_ID = int.Parse((string)data[i]["id"]);
                    md.Item_SendName = (string)data[i]["senderID"];
                    md.Item_MailTitle = (string)data[i]["mailTitle"];
                    int mailstatus = int.Parse((string)data[i]["mailStatus"]);
                    int attachmentStatus = int.Parse((string)data[i]["attachmentStatus"]);
                    // attachmentStatus picks plain mail (1) or mail with attachment (2).
                    // mailStatus 1 maps to the non-Open state and 2 to the Open state: 1/1 gives
                    // Normal, 1/2 NormalOpen, 2/1 Add and 2/2 AddOpen. Other combinations keep
                    // MailData's default state.
                    if (attachmentStatus == 1)
                    {
                        if (mailstatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Normal;
                        }
                        else if (mailstatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                        }
                    }
                    else if (attachmentStatus == 2)
                    {
                        if (mailstatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Add;
                        }
                        else if (mailstatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_AddOpen;
                        }
                    }
                    md.Item_CreateTime = (string)data[i]["createTime"];
                    MailDataList.GetInstance().Maillist.Add(md);
                }
            }
            else
            {
                // Failure shows a fixed prompt, the same text the shop list uses, rather than the
                // server's message.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }


    }
    /// <summary>
    /// 打开邮件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void OpenMailByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int mailID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("id", mailID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(OpenMailByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerMailAction/getMailDetail/",
                                     httpFormData);
    }
    /// <summary>
    /// 打开邮件
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void OpenMailByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                int id = int.Parse((string)data["id"]);
                // The mail must already be in Maillist, normally loaded by GetMailListByPHP,
                // because the content and attachments are written onto that existing entry.
                MailData mailData = MailDataList.GetInstance().GetMaildata(id);
                string content = (string)data["mailContent"];
                // Spaces become tabs, and the two-character sequence backslash-n becomes a real
                // newline. For example, "Hi all\\nBye" ends as "Hi\tall", a newline, then "Bye".
                content = content.Replace(" ", "\t");
                content = content.Replace("\\n", "\n");
                mailData.Item_MailContent = content;
                try
                {
                    // The attachment arrays are sized to the reply's count, and propID and propNum
                    // are cast, so they must be JSON numbers. If attachment is missing or
                    // malformed, the error is logged and the content set above is kept.
                    JsonData mailArray = data["attachment"];
                    mailData.Item_PropID = new int[mailArray.Count];
                    mailData.Item_PropCount = new int[mailArray.Count];
                    for (int i = 0; i < mailArray.Count; i++)
                    {
                        mailData.Item_PropID[i] = (int)mailArray[i]["propID"];
                        mailData.Item_PropCount[i] = (int)mailArray[i]["propNum"];
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("打开邮件失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 获得邮件附件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetMailAttachByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int mailID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("id", mailID);
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetMailAttachByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerMailAction/receiveMailAttachment/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得邮件附件
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetMailAttachByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // Claiming one attachment changes nothing locally on success. Any failure, whether
            // transport or status, shows the same fixed popup and reports false.
            if (status != 1)
            {
                isSuccess = false;
            }
        }
        if (!isSuccess)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("获取附件失败", "PlayerInfoUICanvas");
            isSuccess = false;
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 领取所有附件 包括删除
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetAllMailAttachAndDeleteByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Same endpoint as GetMailAttachByPHP but without an id field, so the server treats it as
        // claiming all attachments.
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetAllMailAttachAndDeleteByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerMailAction/receiveMailAttachment/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取所有附件  包括删除
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetAllMailAttachAndDeleteByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // Maillist is cleared, then rebuilt from data.list with the same status mapping as
                // GetMailListByPHPCallBack. The combined attachments in data.attachment are
                // credited afterwards in one AddInfoDataByPropID call. Each part has its own try,
                // so a failure in one still lets the other run.
                MailDataList.GetInstance().Maillist.Clear();
                try
                {
                    JsonData maillist = data["list"];
                    for (int i = 0; i < maillist.Count; i++)
                    {
                        MailData md = new MailData();
                        md.Item_ID = int.Parse((string)maillist[i]["id"]);
                        md.Item_SendName = (string)maillist[i]["senderID"];
                        md.Item_MailTitle = (string)maillist[i]["mailTitle"];
                        int mailstatus = int.Parse((string)maillist[i]["mailStatus"]);
                        int attachmentStatus = int.Parse((string)maillist[i]["attachmentStatus"]);
                        if (attachmentStatus == 1)
                        {
                            if (mailstatus == 1)
                            {
                                md.Item_MailStatus = MailData.MailState.State_Normal;
                            }
                            else if (mailstatus == 2)
                            {
                                md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                            }
                        }
                        else if (attachmentStatus == 2)
                        {
                            if (mailstatus == 1)
                            {
                                md.Item_MailStatus = MailData.MailState.State_Add;
                            }
                            else if (mailstatus == 2)
                            {
                                md.Item_MailStatus = MailData.MailState.State_AddOpen;
                            }
                        }

                        md.Item_CreateTime = (string)maillist[i]["createTime"];
                        MailDataList.GetInstance().Maillist.Add(md);
                    }
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }

                try
                {
                    JsonData attachment = data["attachment"];

                    // propIDs and propNums are parallel arrays, so index n of each describes the
                    // same attachment. For example, two attachments give two IDs and two counts
                    // credited together.
                    int[] propIDs = new int[attachment.Count];
                    int[] propNums = new int[attachment.Count];
                    for (int n = 0; n < attachment.Count; n++)
                    {
                        propIDs[n] = (int)attachment[n]["propID"];
                        propNums[n] = (int)attachment[n]["propNum"];
                    }
                    PlayerInfo.instance.AddInfoDataByPropID(propIDs, propNums);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                isSuccess = false;
                // Unlike the single-attachment callback, a failing status here shows the server's
                // own message.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg((string)resultData["info"]["message"], "PlayerInfoUICanvas");
            }
        }
        else
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("获取附件失败", "PlayerInfoUICanvas");
            isSuccess = false;
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 删除所有邮件邮件
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetAllMailDeleteByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetAllMailDeleteByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerMailAction/deleteSystemMail/",
                                     httpFormData);
    }
    /// <summary>
    /// 删除所有邮件 包括删除
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetAllMailDeleteByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // The remaining mails are read straight from data by index, then data.attachment
                // is read from the same value inside its own try, so a failure there is only
                // logged.
                JsonData data = resultData["data"];
                MailDataList.GetInstance().Maillist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    MailData md = new MailData();
                    md.Item_ID = int.Parse((string)data[i]["id"]);
                    md.Item_SendName = (string)data[i]["senderID"];
                    md.Item_MailTitle = (string)data[i]["mailTitle"];
                    int mailstatus = int.Parse((string)data[i]["mailStatus"]);
                    int attachmentStatus = int.Parse((string)data[i]["attachmentStatus"]);
                    if (attachmentStatus == 1)
                    {
                        if (mailstatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Normal;
                        }
                        else if (mailstatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_NormalOpen;
                        }
                    }
                    else if (attachmentStatus == 2)
                    {
                        if (mailstatus == 1)
                        {
                            md.Item_MailStatus = MailData.MailState.State_Add;
                        }
                        else if (mailstatus == 2)
                        {
                            md.Item_MailStatus = MailData.MailState.State_AddOpen;
                        }
                    }
                    md.Item_CreateTime = (string)data[i]["createTime"];
                    MailDataList.GetInstance().Maillist.Add(md);
                }
                try
                {
                    JsonData attachment = data["attachment"];

                    int[] propIDs = new int[attachment.Count];
                    int[] propNums = new int[attachment.Count];
                    for (int n = 0; n < attachment.Count; n++)
                    {
                        propIDs[n] = (int)attachment[n]["propID"];
                        propNums[n] = (int)attachment[n]["propNum"];
                    }
                    PlayerInfo.instance.AddInfoDataByPropID(propIDs, propNums);
                }
                catch (Exception e)
                {
                    WelrotroLog.Debug(e.ToString());
                }
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 商城 宝箱
    /// <summary>
    /// 获得商城列表
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetShopListByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {

        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // platform carries playerData.channelID as stored. Unlike login, -1 is not replaced with a
        // default channel here.
        httpFormData.AddField("platform", PlayerInfo.instance.playerData.channelID);

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetShopListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/getShopGoods/",
                                     httpFormData);
    }
    /// <summary>
    /// 获取商店列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShopListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // Shoplist is cleared only on status 1, so a failing reply keeps the previous
                // list.
                ShopDataList.GetInstance().Shoplist.Clear();
                for (int i = 0; i < data.Count; i++)
                {
                    ShopData sd;
                    // Type picks the class. Type_Activity rows become ActivityShopData with
                    // pipe-split images and prop lists; every other type becomes a plain ShopData
                    // with a single icon, prop ID and count.
                    ShopType type = (ShopType)(int.Parse((string)data[i]["Type"]));
                    if (type == ShopType.Type_Activity)
                    {
                        sd = new ActivityShopData();
                    }
                    else
                    {
                        sd = new ShopData();
                    }

                    sd.Item_Id = int.Parse((string)data[i]["id"]);
                    sd.Item_Type = type;
                    sd.Item_Name = (string)data[i]["Name"];
                    sd.Item_Description = (string)data[i]["Description"];


                    sd.Item_SpendData = new SpendData();
                    // Same price order as the activity goods: diamond, then gold, then money in
                    // cents divided by 100. For example, Money "1200" becomes 12.
                    float diamondNum = int.Parse((string)data[i]["Diamond"]);
                    float goldNum = int.Parse((string)data[i]["Gold"]);
                    float moneyNum = int.Parse((string)data[i]["Money"]);
                    moneyNum /= 100;//分转为元
                    if (diamondNum > 0)
                    {
                        sd.Item_SpendData.Types = SpendType.Type_Diamond;
                        sd.Item_SpendData.Value = diamondNum;
                    }
                    else if (goldNum > 0)
                    {
                        sd.Item_SpendData.Types = SpendType.Type_Gold;
                        sd.Item_SpendData.Value = goldNum;
                    }
                    else if (moneyNum > 0)
                    {
                        sd.Item_SpendData.Types = SpendType.Type_Money;
                        sd.Item_SpendData.Value = moneyNum;
                    }

                    sd.Item_AppleID = (string)data[i]["AppleID"];
                    if (sd.Item_Type == ShopType.Type_Activity)
                    {
                        // Activity rows need three pipe parts in IconFileName, image|line|icon,
                        // and parallel pipe lists in PropID and PropCount; a short or non-numeric
                        // list throws out of the callback.
                        string shopIconFileNames = (string)data[i]["IconFileName"];
                        string[] shopArray = shopIconFileNames.Split('|');
                        ActivityShopData sc = (ActivityShopData)sd;
                        sc.Item_ImageFileName = shopArray[0];
                        sc.Item_LineFileName = shopArray[1];
                        sc.Item_IconFileName = shopArray[2];


                        shopIconFileNames = (string)data[i]["PropID"];
                        shopArray = shopIconFileNames.Split('|');
                        sc.Item_PropID = Array.ConvertAll(shopArray, s => int.Parse(s));
                        shopIconFileNames = (string)data[i]["PropCount"];
                        shopArray = shopIconFileNames.Split('|');
                        sc.Item_PropCount = Array.ConvertAll(shopArray, s => int.Parse(s));

                    }
                    else
                    {
                        sd.Item_IconFileName = (string)data[i]["IconFileName"];

                        sd.Item_PropID = int.Parse((string)data[i]["PropID"]);
                        sd.Item_PropCount = int.Parse((string)data[i]["PropCount"]);
                    }


                    // Purchase is the remaining purchase limit, with -1 used for unlimited items
                    // by GetBuyPropRecordByPHPCallBack. IsShow uses 1 for shown and 2 for hidden.
                    // Item_NextShopID is read from a key of the same name.
                    sd.Item_Purchase = int.Parse((string)data[i]["Purchase"]);
                    sd.Item_IsShow = int.Parse((string)data[i]["IsShow"]);
                    sd.Item_Discount = int.Parse((string)data[i]["Discount"]);
                    sd.Item_DiscountPrice = int.Parse((string)data[i]["DiscountPrice"]);
                    sd.Item_NextShopID = int.Parse((string)data[i]["Item_NextShopID"]);
                    sd.ItemSort = int.Parse((string)data[i]["Sort"]);
                    sd.ItemGiveDiamond = int.Parse((string)data[i]["GiveDiamonds"]);

                    ShopDataList.GetInstance().Shoplist.Add(sd);
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 获得已购买道具记录
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetBuyPropRecordByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // The callback works on the already loaded Shoplist, so GetShopListByPHP must complete
        // before this is sent.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetBuyPropRecordByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/getShopGoodRecord/",
                                     httpFormData);
    }
    /// <summary>
    /// 获得已购买道具记录
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetBuyPropRecordByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // With at least one record, every limited item (Purchase not -1) is first hidden
                // with 2 and every unlimited item shown with 1. With an empty record list this
                // reset is skipped, and every item keeps the IsShow it got from the shop list.
                if (data.Count > 0)
                {
                    for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
                    {
                        ShopData sd = (ShopData)ShopDataList.GetInstance().Shoplist[i];
                        if (sd.Item_Purchase != -1)
                        {
                            sd.Item_IsShow = 2;//限购物品设置为2 默认全部不显示
                        }
                        else
                        {
                            sd.Item_IsShow = 1;
                        }
                    }
                }
                for (int i = 0; i < data.Count; i++)
                {
                    int id = int.Parse((string)data[i]["shopID"]);
                    ShopData sd = ShopDataList.GetInstance().GetShopdata(id);
                    // GetShopdata has to find the shopID in the loaded list. The remaining count
                    // replaces Purchase, and a count of 0 hides the item while any other count
                    // shows it.
                    sd.Item_Purchase = int.Parse((string)data[i]["surplusNum"]);
                    sd.Item_IsShow = 1;
                    if (sd.Item_Purchase == 0)
                    {
                        sd.Item_IsShow = 2;
                    }
                    else
                    {
                        sd.Item_IsShow = 1;
                    }
                }
                // A limited item that is still shown hides every unlimited item with the same
                // name. For example, a limited "Pack" with surplusNum 2 hides the unlimited
                // "Pack", while surplusNum 0 hides the limited one and leaves the unlimited one
                // shown.
                for (int i = 0; i < ShopDataList.GetInstance().Shoplist.Count; i++)
                {
                    ShopData sd = (ShopData)ShopDataList.GetInstance().Shoplist[i];
                    if (sd.Item_Purchase != -1 && sd.Item_IsShow == 1)
                    {
                        for (int j = 0; j < ShopDataList.GetInstance().Shoplist.Count; j++)
                        {
                            ShopData sds = (ShopData)ShopDataList.GetInstance().Shoplist[j];
                            if (sds.Item_Purchase == -1 && sd.Item_Name == sds.Item_Name)
                            {
                                sds.Item_IsShow = 2;
                            }
                        }
                    }
                }
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请求商品列表失败", "PlayerInfoUICanvas");
                isSuccess = false;
            }

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 消息检测
    /// <summary>
    /// Requests every red-dot and feature flag at once. Login calls this automatically with a null
    /// delegate, and the parameterless MailCheckEvent calls it too.
    /// </summary>
    public void CheckServelMessage(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(CheckServelMessageCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/getAllCountStatus/",
                                     httpFormData);
    }
    /// <summary>
    /// 消息检测回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void CheckServelMessageCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // Each block in data carries its own status string. They are parsed in order, and
                // each raises its event or sets its static flag as soon as it is read, so a
                // missing block throws part way and leaves the later ones untouched.
                int packageStatus = int.Parse((string)data["JoinShopActivit"]["status"]);
                PackageCheckEvent(packageStatus);

                int mailstatus = int.Parse((string)data["Mail"]["status"]);
                MailPanel.SystemMailRedTag = mailstatus;
                int friendMailstatus = int.Parse((string)data["FriendMail"]["status"]);
                MailPanel.FriendMailRedTag = friendMailstatus;
                int mailBadgeStatus = 0;
                // The mail badge lights when either system or friend mail has status 1. For
                // example, system 0 with friend 1 raises MailCheckCallBack with 1, and both 0
                // raises it with 0.
                if (mailstatus == 1 || friendMailstatus == 1)
                {
                    mailBadgeStatus = 1;
                }
                else
                {
                    mailBadgeStatus = 0;
                }
                MailCheckEvent(mailBadgeStatus);

                int activityStatus = int.Parse((string)data["Activity"]["status"]);
                ActivityCheckEvent(activityStatus);

                int shopactivityStatus = int.Parse((string)data["Shop"]["status"]);
                ShopCheckEvent(shopactivityStatus);

                int SignStatus = int.Parse((string)data["Sign"]["status"]);
                SignCheckEvent(SignStatus);

                // luckyCat and exchangeGold are plain string values, not objects with a status
                // field like the other blocks.
                int CatStatus = int.Parse((string)data["luckyCat"]);
                CatCheckEvent(CatStatus);

                int TurnStatus = int.Parse((string)data["exchangeGold"]);
                TurntableCheckEvent(TurnStatus);


                int advertisStatus = int.Parse((string)data["advertisement"]["status"]);
                // Each of these flags is true only when its status is exactly 1.
                WelrotroSNGRequest.canOpenInterstitialAd = advertisStatus == 1 ? true : false;

                int shareStatus = int.Parse((string)data["isShare"]["status"]);
                MapLevelWin.isShowShareReward = shareStatus == 1 ? true : false;
                // isShare is read a second time for the share flag on playerData, which the next
                // line then sets to false.
                int weixinShareStatus = int.Parse((string)data["isShare"]["status"]);
                PlayerInfo.instance.playerData.isShowWeixinShare = weixinShareStatus == 1 ? true : false;
                PlayerInfo.instance.playerData.isShowWeixinShare = false; // 不显示分享按钮
                // isShowWX is optional. It is checked with IDictionary.Contains, which does not
                // throw on a missing key, and isOpenWeixinShare keeps its previous value when it
                // is absent.
                if (((IDictionary)data).Contains("isShowWX"))
                {
                    int isShowWX = int.Parse((string)data["isShowWX"]["status"]);
                    PlayerInfo.instance.playerData.isOpenWeixinShare = isShowWX == 1 ? true : false;
                }

                int VipStatus = int.Parse((string)data["card"]["status"]);
                // Card status 2 means the monthly reward can be received. card1 and card2 are the
                // normal and senior monthly reward records.
                VipDataList.GetInstance().isReceive = VipStatus == 2 ? true : false;
                VipDataList.GetInstance().NormalMonlythReceiveReward = int.Parse((string)data["cardRecord"]["card1"]);
                VipDataList.GetInstance().SeniorMonlythReceiveReward = int.Parse((string)data["cardRecord"]["card2"]);

                 // fiveStar and exchangeCode are optional and any error is swallowed. If fiveStar
                 // is missing, exchangeCode is not read either, and both flags keep their earlier
                 // values.
                 try
                {
                    int fiveStarshowStatus = int.Parse((string)data["fiveStar"]["status"]);
                    FiveStarRequestBoard.fiveStarShow = fiveStarshowStatus;

                    int exchangeCodeStatus = int.Parse((string)data["exchangeCode"]["status"]);
                    PlayerInfo.instance.playerData.isShowReward = exchangeCodeStatus == 1 ? true : false;
                }
                 catch (System.Exception)
                 {
                 }

            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    #endregion

    #region 外部支付指令
    /// <summary>
    /// 外部支付指令
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="shopID"></param>
    /// <param name="shopNum"></param>
    public void openAllRoleByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        // Only playerID is posted; shopID and shopNum are accepted but not sent. The reply shares
        // BuyShopByPHPByPHPCallBack with the purchase requests.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BuyShopByPHPByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/openAllRole/",
                                     httpFormData);
    }
    /// <summary>
    /// 外部支付指令
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="shopID"></param>
    /// <param name="shopNum"></param>
    public void CheatShopByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        // The field names here are shopGoodID and shopGoodNum, without the s that playerBuyGoods
        // uses, so each name must match its own endpoint.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("shopGoodID", shopID);
        httpFormData.AddField("shopGoodNum", shopNum);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BuyShopByPHPByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/bugShopMenoyGoods/",
                                     httpFormData);
    }
    /// <summary>
    /// 购买道具指令
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="shopID"></param>
    /// <param name="shopNum"></param>
    public void BuyShopByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int shopID, int shopNum)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("shopGoodsID", shopID);
        httpFormData.AddField("shopGoodsNum", shopNum);
        // buyScene 0 marks a normal shop purchase. BattleBuyShopByPHP sends 1 with a fixed
        // quantity of 1 to the same endpoint.
        httpFormData.AddField("buyScene", 0);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BuyShopByPHPByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/playerBuyGoods/",
                                     httpFormData);
    }

    /// <summary>
    /// 战斗购买道具指令
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="shopID"></param>
    public void BattleBuyShopByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int shopID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("shopGoodsID", shopID);
        httpFormData.AddField("shopGoodsNum", 1);
        httpFormData.AddField("buyScene", 1);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BuyShopByPHPByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/playerBuyGoods/",
                                     httpFormData);
    }
    /// <summary>
    /// 战斗开始 用钱预购
    /// </summary>
    /// <param name="items"></param>
    public void BattlePreBuyItemByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, ArrayList items)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // items is serialised as a JSON array under propArr; there is no empty check here, unlike
        // GetBuyItemByPHP.
        httpFormData.AddField("propArr", JsonMapper.ToJson(items));
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BattlePreBuyItemByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerShopAction/buyBeforFightProp/",
                                     httpFormData);
    }
    public void BattlePreBuyItemByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // Pre-battle purchases only report success or failure; nothing local is updated by
            // this callback.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);

        }
    }
    /// <summary>
    /// 购买道具回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void BuyShopByPHPByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Shared by openAllRoleByPHP, CheatShopByPHP, BuyShopByPHP and BattleBuyShopByPHP. Status
        // 1 passes the transport result through, and anything else shows the server's message and
        // reports false.
        if (isSuccess)
        {

            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);


        }
    }
    #endregion

    #region 商店

    /// <summary>
    /// 消耗商品指令
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void UseShopByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, ArrayList usePropArray)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // usePropArray is serialised whole, so its elements must be types LitJson can write.
        httpFormData.AddField("propArr", JsonMapper.ToJson(usePropArray));
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(UseShopByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/consumePlayerProps/",
                                     httpFormData);
    }

    /// <summary>
    /// 消耗商品指令回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void UseShopByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            // Consumption reports only success or failure; the local prop counts are not changed
            // by this callback.
            Debug.Log("UseShopByPHPCallBack ===" + result);
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            };

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);


        }
    }
    #endregion
    #region 绑定
    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void BindingByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, string channel, string channelID)
    {
        // channel and channelID are passed through as the caller's strings, unlike login, which
        // reads them from playerData.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        httpFormData.AddField("channel", channel);
        httpFormData.AddField("channelID", channelID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BindingByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/bindingPlayerData/",
                                     httpFormData);
    }

    /// <summary>
    /// 绑定回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void BindingByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // A non-1 status only shows the server's message. isSuccess is left as the transport
            // result, so the caller still sees true.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 签到
    public void SignByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        // This request builds its full URL from HttpAddressData, sends no form, and routes the
        // reply to ReturnCommand, which only logs it. gameEventCallBack is never called.
        WelrotroHttp.instance().send(HttpAddressData.GetInstance().GetServerAddress() + "PlayerSignAction/getSignRewardData/", null, ReturnCommand, null);
    }

    /// <summary>
    /// Result handler for SignByPHP: it logs the success flag, the body and the error text, and
    /// changes no state.
    /// </summary>
    private void ReturnCommand(bool success, string str, string error)
    {

        Debug.Log(" success = " + success
                + "\nstr = " + str
                + "\nerror = " + error);
        if (!success)
        {
            Debug.Log(error);
        }
        else
        {
            UnityEngine.Debug.Log("返回成功" + str);
        }
    }

    #endregion

    #region 领取角色

    /// <summary>
    /// 获取角色 能领取角色
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetRoleInfoByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int type)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // type is passed through unchanged to getAllPlayerRoles; the callback reads nothing from
        // the reply.
        httpFormData.AddField("type", type);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetRoleInfoByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/getAllPlayerRoles/",
                                     httpFormData);
    }

    /// <summary>
    /// 获取角色回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetRoleInfoByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // A failing status shows the server's message, but isSuccess is not cleared, so the
            // caller sees the transport result.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 选择参战角色
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="gameEventCallBack"></param>
    public void ChooseRoleByPHP(int roleID, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("roleID", roleID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ChooseRoleByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/changeFightRole/",
                                     httpFormData);
    }

    /// <summary>
    /// 选择参战角色 返回
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ChooseRoleByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                // Here a failing status does clear isSuccess before the popup, so the caller sees
                // false.
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 角色进阶
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="gameEventCallBack"></param>
    public void RoleStarUpByPHP(int roleID, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Posts to the same endpoint as GetStarUpByPHP, with the role ID given before the
        // delegate.
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("roleID", roleID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(RoleStarUpByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/starUpLevel/",
                                     httpFormData);
    }
    /// <summary>
    /// 参战角色 升级
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void RoleStarUpByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status != 1)
            {
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取新手角色
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    /// <param name="roleID"></param>
    public void GetGuideRoleByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int roleID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("roleID", roleID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetGuideRolePHPCallBack),
                                     gameEventCallBack,
                                     "PlayerRoleAction/openPlayerRole/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取新手角色
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetGuideRolePHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // A failure is only logged as a warning, with no popup, and the caller still sees the
            // transport result.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                Debuger.LogWarning(error);
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 月卡
    /// <summary>
    /// 购买月卡
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void BuyCardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int cardID)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("cardID", cardID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(BuyCardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerCardAction/buyMonthCard/",
                                     httpFormData);
    }

    /// <summary>
    /// 购买月卡回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void BuyCardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // A failing purchase shows the server message, but isSuccess is left unchanged.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取月卡奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveCardRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveCardRewardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerCardAction/receiveRewardCard/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取月卡奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveCardRewardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // data is a plain numeric string here. The amount is credited under prop ID 12 and
                // shown as a common award on PlayerInfoUICanvas, which GameObject.Find must locate
                // in the loaded scene.
                int amount = int.Parse((string)resultData["data"]);
                PlayerInfo.instance.AddInfoDataByPropID(12, amount);
                List<AwardData> awards = new List<AwardData>();
                AwardData award = new AwardData(12, amount);
                awards.Add(award);
                AwardManager.GetInstance().ShowAward(awards, GameObject.Find("PlayerInfoUICanvas").transform, AwardType.TYPE_COMMON);
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region VIP
    /// <summary>
    /// 领取vip奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveVIPRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int level)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("level", level);

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveVIPRewardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerVipAction/receiveVipReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取VIP奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveVIPRewardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // VIP reward claims apply nothing locally on success, and a failure does not clear
            // isSuccess.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            };
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    #endregion

    #region 任务
    /// <summary>
    /// 领取任务列表
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetTaskListByPhp(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetTaskListByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/getDailyTask/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取任务列表
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetTaskListByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // MyTaskList is rebuilt on status 1. Entries keep the server's order, and
                // taskIndex records each one's position in it.
                TaskDataList.GetInstance().MyTaskList.Clear();
                JsonData data = resultData["data"];
                for (int i = 0; i < data.Count; i++)
                {
                    MyTaskData mtd = new MyTaskData();
                    mtd.taskID = int.Parse((string)data[i]["taskID"]);
                    mtd.CurProgressValue = int.Parse((string)data[i]["taskNum"]);
                    mtd.IsFinish = int.Parse((string)data[i]["taskStatus"]);
                    mtd.IsReceive = int.Parse((string)data[i]["rewardStatus"]);
                    // taskStatus 2 with rewardStatus 1 gives CurState 2, and taskStatus 2 with any
                    // other rewardStatus gives 3. taskStatus 1 gives 1, and other values keep
                    // MyTaskData's default.
                    if (mtd.IsFinish == 2)
                    {
                        if (mtd.IsReceive == 1)
                        {
                            mtd.CurState = 2;
                        }
                        else
                        {
                            mtd.CurState = 3;
                        }
                    }
                    else if (mtd.IsFinish == 1)
                    {
                        mtd.CurState = 1;
                    }
                    // rewardID is an object holding propID and propNum strings, not a single
                    // number.
                    mtd.rewardID = int.Parse((string)data[i]["rewardID"]["propID"]);
                    mtd.rewardNum = int.Parse((string)data[i]["rewardID"]["propNum"]);
                    mtd.taskIndex = i;
                    TaskDataList.GetInstance().MyTaskList.Add(mtd);
                }
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }

        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveTaskByPhp(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int taskID,int taskType)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("taskID", taskID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveTaskByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/getDailyTaskReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取任务奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveTaskByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // Success changes nothing locally; a failure shows the server message and reports
            // false.
            if (status == 1)
            {
            }
            else
            {

                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                isSuccess = false;
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 活动
    /// <summary>
    /// 领取任务列表信息
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetActivitySignListByPhp(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetActivitySignListByPhpCallBack),
                                     gameEventCallBack,
                                     "PlayerActivityAction/getSignReceiveRecrod/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取任务列表信息回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetActivitySignListByPhpCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {

                ActivityData ad = null;
                // Finds the first Type_Hualun activity. The check after the loop is needed because
                // ad holds the last entry when none matches, or null when the list is empty.
                // ActivityList must be loaded first.
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    ad = ActivityDataList.GetInstance().ActivityList[i];
                    if (ad.Activity_Type == ActivityData.ActivityType.Type_Hualun)
                    {
                        break;
                    }
                }
                if (ad != null && ad.Activity_Type == ActivityData.ActivityType.Type_Hualun)
                {
                    ActivityHualunData ahd = (ActivityHualunData)(ad);
                    ahd.SignRewardDatas.Clear();
                    JsonData data = resultData["data"];
                    // signDayNum and the per-day values are JSON numbers read by cast. The reply
                    // nests the day list under data.data.
                    ahd.signDayNum = (int)data["signDayNum"];
                    for (int j = 0; j < data["data"].Count; j++)
                    {
                        SignData sd = new SignData();
                        sd.DayNum = (int)data["data"][j]["signNum"];
                        sd.PropID = (int)data["data"][j]["propID"];
                        sd.PropNum = (int)data["data"][j]["propNum"];
                        int dayStatus = (int)data["data"][j]["status"];
                        // Status 1 days become claimable (2) when DayNum is at most signDayNum,
                        // and otherwise signed but not claimable (1); status 2 becomes 3. For
                        // example, with signDayNum 3, day 2 gives 2 and day 5 gives 1.
                        if (dayStatus == 1)
                        {
                            if (sd.DayNum <= ahd.signDayNum)
                            {
                                sd.State = 2; //签到可以领取奖励
                            }
                            else
                            {
                                sd.State = 1; //签到，不可以领取奖励
                            }
                        }
                        else if (dayStatus == 2)
                        {
                            sd.State = 3; //已领取
                        }
                        ahd.SignRewardDatas.Add(sd);
                    }
                }
                else
                {
                    string error = (string)resultData["info"]["message"];
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
                }
            }
        }
        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取任务列表信息
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveActivitySignRewardByPhp(HttpCommand.CommandDelegateGameCallBack gameEventCallBack, int signNum)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("signNum", signNum);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveActivitySignRewardByPhpCallBack),
                                     gameEventCallBack,
                                     "PlayerActivityAction/getSignReceiveReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取任务列表信息回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveActivitySignRewardByPhpCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                //获得奖励
                int propID = (int)resultData["data"]["propID"];
                int propNum = (int)resultData["data"]["propNum"];

                PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);

                AwardData ad = new AwardData(propID, propNum);
                List<AwardData> awardDataLst = new List<AwardData>();
                awardDataLst.Add(ad);
                AwardManager.GetInstance().ShowAward(awardDataLst, GameObject.Find("CanvasChoose").transform);
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }


    /// <summary>
    /// Claims the five-star reward; on success the callback marks fiveStarRewardStatus 1 so the
    /// reward is not offered again from the local flag.
    /// </summary>
    public void ReceiveFiveStarRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveFiveStarRewardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/fiveStar/",
                                     httpFormData);
    }
    /// <summary>
    /// 领取五星好评奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveFiveStarRewardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                //获得奖励
                int propID = (int)resultData["data"][0]["propID"];
                int propNum = (int)resultData["data"][0]["propNum"];
                PlayerInfo.instance.playerData.fiveStarRewardStatus = 1;
                PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
            }
            else
            {
                isSuccess = false;
                string error = (string)resultData["info"][0]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 副本
    /// <summary>
    /// 副本活动重置
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void CopyBattleResetByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(CopyBattleResetByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerLevelAction/resetCopyLevel/",
                                     httpFormData);
    }

    /// <summary>
    /// 副本活动重置回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void CopyBattleResetByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // Reset clears local copy-level pass data and marks it synced, matching the empty
                // state after the server reset.
                LevelRecordDataList.GetInstance().ClearCopyLevelPassData();
                LevelRecordDataList.GetInstance().CopyLevelSynchronousSuccess();
            }
            else
            {
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    /// <summary>
    /// 副本活动领取奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void CopyBattleRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(CopyBattleRewardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerLevelAction/getCopyLevelReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 副本活动领取奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void CopyBattleRewardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // Extra rewards sit under the string keys "5" and "10" and are stored under the
                // same keys. secondNum gives the remaining seconds.
                JsonData copy5 = data["5"];
                int id5 = (int)copy5["propID"];
                int num5 = (int)copy5["propNum"];
                RewardData reward5 = new RewardData(id5, num5);
                CopyBattleManager.GetInstance().AddExtraReward("5", reward5);

                JsonData copy10 = data["10"];
                int id10 = (int)copy10["propID"];
                int num10 = (int)copy10["propNum"];
                RewardData reward10 = new RewardData(id10, num10);
                CopyBattleManager.GetInstance().AddExtraReward("10", reward10);
                CopyBattleManager.GetInstance().LeftSecond =(int) data["secondNum"];
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 地图
    /// <summary>
    /// 获得累积登录奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetLoginRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetLoginAccumRewardCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/getLoginAccumReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 获得累积登录奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetLoginAccumRewardCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // Finds the first Type_Login activity, with the same last-entry caveat as the sign
                // list. Its reward days are rebuilt from data.
                ActivityData ad = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    ad = ActivityDataList.GetInstance().ActivityList[i];
                    if (ad.Activity_Type == ActivityData.ActivityType.Type_Login)
                    {
                        break;
                    }
                }
                if (ad != null && ad.Activity_Type == ActivityData.ActivityType.Type_Login)
                {
                    ActivityLoginRewardData alrd = (ActivityLoginRewardData)(ad);
                    alrd.LoginRewardDatas.Clear();
                    JsonData data = resultData["data"];
                    for (int j = 0; j < data.Count; j++)
                    {
                        LoginRewardData sd = new LoginRewardData();
                        sd.DayID = int.Parse((string)data[j]["id"]);
                        // Each day's reward array can hold several props, and all of them are
                        // added to that day in order.
                        for (int k = 0; k < data[j]["reward"].Count; k++)
                        {
                            RewardData rd = new RewardData();
                            rd.PropID = (int)data[j]["reward"][k]["propID"];
                            rd.PropNum = (int)data[j]["reward"][k]["propNum"];
                            sd.LoginRewardDatas.Add(rd);
                        }
                        // status is parsed from a string and stored as the day's state without
                        // remapping.
                        sd.curState = int.Parse((string)data[j]["status"]);
                        alrd.LoginRewardDatas.Add(sd);
                    }
                }
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取连续登录奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveLoginRewardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack,int day)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        httpFormData.AddField("dayNum", day);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveLoginRewardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerAction/receiveLoginNumReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 领连续登录奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveLoginRewardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            // Claiming a login day updates nothing locally, and a failing status does not clear
            // isSuccess.
            if (status != 1)
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    #endregion

    #region 月卡


    /// <summary>
    /// 领取月卡奖励
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveActivityMonthlyByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);

        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(ReceiveActivityMonthlyByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerCardAction/receiveFirstCardReward/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取月卡奖励回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void ReceiveActivityMonthlyByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        // Every reward entry is credited at once and collected, and one award popup then shows
        // them all on CanvasChoose.
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                List<AwardData> awardDataLst = new List<AwardData>();
                JsonData data = resultData["data"];
                for (int i = 0; i < data.Count; i++)
                {
                    int propID = int.Parse((string)data[i]["propID"]);
                    int propNum = int.Parse((string)data[i]["propNum"]);
                    AwardData ad = new AwardData(propID, propNum);
                    awardDataLst.Add(ad);
                    PlayerInfo.instance.AddInfoDataByPropID(propID, propNum);
                }
                AwardManager.GetInstance().ShowAward(awardDataLst, GameObject.Find("CanvasChoose").transform);

            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    /// <summary>
    /// 领取月卡奖励状态查询
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetActivityMonthlyStatusByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetActivityMonthlyStatusByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerCardAction/getCardStatus/",
                                     httpFormData);
    }

    /// <summary>
    /// 领取月卡奖励状态查询回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetActivityMonthlyStatusByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // Only the first Type_Monthly activity gets the status; if none is loaded the
                // reply is ignored.
                ActivityData ad = null;
                for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++)
                {
                    ad = ActivityDataList.GetInstance().ActivityList[i];
                    if (ad.Activity_Type == ActivityData.ActivityType.Type_Monthly)
                    {
                        break;
                    }
                }
                if (ad != null && ad.Activity_Type == ActivityData.ActivityType.Type_Monthly)
                {
                    ActivityMonthlyData amd = (ActivityMonthlyData)(ad);
                    amd.state = int.Parse((string)resultData["data"]["status"]);
                }
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 抽奖
    /// <summary>
    /// 获取抽奖信息
    /// </summary>
    /// <param name="gameEventCallBack"></param>
    public void GetShakeTreeInfoByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetShakeTreeInfoByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerLuckDrawAction/getLuckDrawInfo/",
                                     httpFormData);
    }

    /// <summary>
    /// 获取抽奖信息回调
    /// </summary>
    /// <param name="isSuccess"></param>
    /// <param name="result"></param>
    /// <param name="gameEventCallBack"></param>
    public void GetShakeTreeInfoByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                // data is read but nothing is stored; only the status decides the outcome.
                JsonData data = resultData["data"];
            }
            else
            {
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion

    #region 邀请奖励
    public void GetAskFriendInitData(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetAskFriendInitDataCallBack),
                                     gameEventCallBack,
                                     "PlayerInviteAction/getInviteInfo/",
                                     httpFormData);
    }

    public void GetAskFriendInitDataCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // The four invite counters are strings parsed into ints and copied to
                // ShareAwardManager, with receiveLimit stored as receiveMax.
                int beInviteNum = int.Parse((string)data["beInviteNum"]);
                int receiveSum = int.Parse((string)data["receiveSum"]);
                int receiveNum = int.Parse((string)data["receiveNum"]);
                int receiveLimit = int.Parse((string)data["receiveLimit"]);

                ShareAwardManager.Instance.beInviteNum = beInviteNum;
                ShareAwardManager.Instance.receiveSum = receiveSum;
                ShareAwardManager.Instance.receiveNum = receiveNum;
                ShareAwardManager.Instance.receiveMax = receiveLimit;
            }
            else
            {
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }

    }

    public void GetAskFriendAwardByPHP(string askId, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // askId is sent as inviteID unchanged; the reply grants a single reward.
        httpFormData.AddField("inviteID", askId);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetAskFriendAwardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerInviteAction/bulidInviteRelation/",
                                     httpFormData);
    }

    public void GetAskFriendAwardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // propID and propNum are JSON numbers here, read by cast. The reward is credited
                // before it is shown on CanvasChoose.
                int id = (int)data["propID"];
                int num = (int)data["propNum"];


                PlayerInfo.instance.AddInfoDataByPropID(id, num); 

                AwardData ad = new AwardData(id, num);
                List<AwardData> awardDataLst = new List<AwardData>();
                awardDataLst.Add(ad);
                AwardManager.GetInstance().ShowAward(awardDataLst, GameObject.Find("CanvasChoose").transform);
            }
            else
            {
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }

    public void GetPassLevelAwardByPHP(HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommand.HttpCommandByPhp httpCommand = new HttpCommandByPhp();
        // Same reward handling as the invite award, but for the invited-friend level reward; only
        // playerID is sent.
        httpCommand.HttpCommandByPHP(new CommandDelegateServerBackResult(GetPassLevelAwardByPHPCallBack),
                                     gameEventCallBack,
                                     "PlayerInviteAction/receiveInviteFriendReward",
                                     httpFormData);
    }

    public void GetPassLevelAwardByPHPCallBack(bool isSuccess, string result, HttpCommand.CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {
            JsonData resultData = JsonMapper.ToObject(result);
            int status = (int)resultData["status"];
            if (status == 1)
            {
                JsonData data = resultData["data"];
                // Same as the invite callback: one numeric reward is credited and then displayed,
                // and a failing status reports false.
                int id = (int)data["propID"];
                int num = (int)data["propNum"];
                
               
                
                PlayerInfo.instance.AddInfoDataByPropID(id, num); 

                AwardData ad = new AwardData(id, num);
                List<AwardData> awardDataLst = new List<AwardData>();
                awardDataLst.Add(ad);
                AwardManager.GetInstance().ShowAward(awardDataLst, GameObject.Find("CanvasChoose").transform);
            }
            else
            {
                isSuccess = false;
                string error = (string)resultData["info"]["message"];
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
            }
        }

        if (gameEventCallBack != null)
        {
            gameEventCallBack(isSuccess);
        }
    }
    #endregion
}
