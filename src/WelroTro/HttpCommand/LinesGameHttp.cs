/*
 * Wraps each social-server call. A method builds a form with the player ID and its own fields, and
 * Send posts it, parses the JSON reply and decides success from the reply's status. Methods that
 * need the reply pass a reader, which stores friends, invites or messages in the data list
 * singletons, refreshes the day's counts on PlayerData and raises that list's notify callback with
 * the outcome. The caller's CommandDelegate runs last, and only on success. Notify callbacks run
 * on failure too, so screens can react either way.
 */
using System;
using System.Collections;
using LitJson;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand.Data;

namespace WelroTro.HttpCommand
{
    /// <summary>
    /// Requests of the older social server: friends, invites, gifts, help requests and the inbox.
    /// The replies fill the Http*DataList singletons in WelroTro.HttpCommand.Data.
    /// </summary>
    public class LinesGameHttp
    {
        /// <summary>
        /// Created eagerly. The instance holds no state, because every request builds its own form
        /// and its own HttpCommandByPhp.
        /// </summary>
        private static LinesGameHttp _instance = new LinesGameHttp();
        public static LinesGameHttp GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// The friends and the day's remaining help, gift and helping counts (-1 while the server
        /// can't be reached).
        /// </summary>
        public void GetFriendList(CommandDelegate callBack, long playerID)
        {
            // The reader runs on failure as well, so the counts drop to -1 and dataCome still
            // hears false, while the old friendList stays.
            Send("getFriendList", Form(playerID), callBack, (ok, data) =>
            {
                if (ok)
                {
                    // friendList is replaced as a whole, not merged.
                    HttpFriendDataList.GetInstance().friendList = Friends(data["friendList"]);
                }
                ReadCounts(ok, data);
                if (HttpFriendDataList.GetInstance().dataCome != null)
                {
                    HttpFriendDataList.GetInstance().dataCome(ok);
                }
            });
        }

        public void AddFriend(CommandDelegate callBack, long playerID, long friendID)
        {
            HttpFormData form = Form(playerID);
            form.AddField("friendID", friendID);
            Send("addFriend", form, callBack);
        }

        public void InviteFriendSucess(CommandDelegate callBack, long playerID, long inviterID)
        {
            HttpFormData form = Form(playerID);
            form.AddField("inviterID", inviterID);
            Send("inviteFriendSucess", form, callBack);
        }

        public void HelpForFriend(CommandDelegate callBack, long playerID, long friendID, int maxLevel)
        {
            HttpFormData form = Form(playerID);
            form.AddField("friendID", friendID);
            form.AddField("maxLevel", maxLevel);
            // Passing ReadCounts as the reader refreshes the remaining counts from the reply, or
            // sets them to -1 on failure.
            Send("helpForFriend", form, callBack, ReadCounts);
        }

        public void AskForGift(CommandDelegate callBack, long playerID, long friendID, int giftCode, int giftNum)
        {
            HttpFormData form = Form(playerID);
            form.AddField("friendID", friendID);
            form.AddField("giftCode", giftCode);
            form.AddField("giftNum", giftNum);
            Send("askForGift", form, callBack, ReadCounts);
        }

        public void GetInviteFriend(CommandDelegate callBack, long playerID)
        {
            Send("getInviteFriend", Form(playerID), callBack, (ok, data) =>
            {
                if (ok)
                {
                    ArrayList list = new ArrayList();
                    // Here data is the reply's array itself, with one object per invited friend.
                    for (int i = 0; i < data.Count; i++)
                    {
                        HttpInviteFriendData invite = new HttpInviteFriendData();
                        // playerID is read through its text, so a value the JSON reader holds as
                        // int or long parses the same way.
                        invite.playerID = long.Parse(data[i]["playerID"].ToString());
                        // maxLevel is cast directly rather than through text.
                        invite.maxLevel = (int)data[i]["maxLevel"];
                        list.Add(invite);
                    }
                    HttpInviteFriendDataList.GetInstance().inviteFriendList = list;
                }
                if (HttpInviteFriendDataList.GetInstance().showData != null)
                {
                    HttpInviteFriendDataList.GetInstance().showData(ok);
                }
            });
        }

        /// <summary>
        /// Players the server recommends as new friends.
        /// </summary>
        public void GetAddFriend(CommandDelegate callBack, long playerID)
        {
            Send("getAddFriend", Form(playerID), callBack, (ok, data) =>
            {
                if (ok)
                {
                    // Only a success replaces addFriendList, and this list has no notify callback.
                    HttpFriendDataList.GetInstance().addFriendList = Friends(data);
                }
            });
        }

        /// <summary>
        /// The inbox: gift requests, help requests, gift rewards and friend requests; the unread
        /// ones are counted in newMessageNum. The reply carries the day's counts too.
        /// </summary>
        public void RequestMessage(CommandDelegate callBack, long playerID)
        {
            Send("requestMessage", Form(playerID), callBack, (ok, data) =>
            {
                HttpMessageDataList list = HttpMessageDataList.GetInstance();
                // Counts are read before the ok check, so a failure sets them to -1 even though
                // the lists stay as they were.
                ReadCounts(ok, data);
                if (ok)
                {
                    // Both lists are cleared and rebuilt on every success, so old messages never
                    // mix with new ones.
                    list.messageList.Clear();
                    list.helpMessageList.Clear();
                    // newMessageNum is the server's own count, not the length of the list.
                    list.newMessageNum = (int)data["newMessageNum"];
                    JsonData messages = data["messageList"];
                    for (int i = 0; i < messages.Count; i++)
                    {
                        list.messageList.Add(Message(messages[i]));
                    }
                    // helpMessageList holds the same objects as messageList, filtered to gift
                    // requests and help requests.
                    foreach (HttpMessageData message in list.messageList)
                    {
                        if (message.messageType == HttpMessageData.MESSAGE_TYPE.REQUSET_GIFT || message.messageType == HttpMessageData.MESSAGE_TYPE.HELP)
                        {
                            list.helpMessageList.Add(message);
                        }
                    }
                }
                // initOver gets the outcome on failure too.
                if (list.initOver != null)
                {
                    list.initOver(ok);
                }
            });
        }

        /// <summary>
        /// Marks the listed messages read (HttpMessageDataList.GetMessageBytes).
        /// </summary>
        public void ReloadMessageState(CommandDelegate callBack, long playerID, byte[] messageState)
        {
            HttpFormData form = Form(playerID);
            // The bytes travel as Base64 text inside the form.
            form.AddField("messageState", Convert.ToBase64String(messageState));
            Send("reloadMessageState", form, callBack);
        }

        /// <summary>
        /// Asks whether a friend's help request can still be played; if so the level opens
        /// (HttpMessageDataList.showLevel).
        /// </summary>
        public void InspectionHelpCodeState(CommandDelegate callBack, long playerID, string messageCode)
        {
            Send("inspectionHelpCodeState", Form(playerID, messageCode), callBack, (ok, data) =>
            {
                ReadCounts(ok, data);
                // The level opens only on a confirmed success; on a refusal, Send shows the
                // server's message instead.
                if (ok && HttpMessageDataList.GetInstance().showLevel != null)
                {
                    HttpMessageDataList.GetInstance().showLevel();
                }
            });
        }

        /// <summary>
        /// Claims a gift a friend sent; the item is credited here as the server granted it.
        /// </summary>
        public void ReceiveGift(CommandDelegate callBack, long playerID, string messageCode)
        {
            Send("receiveGift", Form(playerID, messageCode), callBack, (ok, data) =>
            {
                if (ok)
                {
                    // The prop and count come from the reply, not from the message, so the credit
                    // matches what the server granted.
                    PlayerInfo.instance.AddInfoDataByPropID((int)data["propID"], (int)data["propNum"]);
                }
            });
        }

        /// <summary>
        /// mode 0 gives the asked-for gift, 1 refuses.
        /// </summary>
        public void AskForGiftProcessMode(CommandDelegate callBack, long playerID, string messageCode, int mode)
        {
            HttpFormData form = Form(playerID, messageCode);
            // mode travels as a plain form field, and the messageCode names the message being
            // answered.
            form.AddField("mode", mode);
            Send("askForGiftProcessMode", form, callBack);
        }

        /// <summary>
        /// mode 0 accepts the friend request, 1 rejects it.
        /// </summary>
        public void AddFriendProcessing(CommandDelegate callBack, long playerID, string messageCode, int mode)
        {
            HttpFormData form = Form(playerID, messageCode);
            form.AddField("mode", mode);
            Send("addFriendProcessing", form, callBack);
        }

        /// <summary>
        /// result 0: the friend's level was played through for them; 1: not; 2: ignored.
        /// </summary>
        public void HelpResult(CommandDelegate callBack, long playerID, string messageCode, int result)
        {
            HttpFormData form = Form(playerID, messageCode);
            form.AddField("result", result);
            Send("helpResult", form, callBack);
        }

        /// <summary>
        /// Reports a won level and what it added (friends see the player's newest level).
        /// </summary>
        public void UpdatalevelOverData(CommandDelegate callBack, long playerID, int levelID, WelroTro.HttpCommand.Data.HttpLevelOverReward reward)
        {
            // This form is built without Form because it carries no message code.
            HttpFormData form = new HttpFormData();
            form.AddField("playerID", playerID);
            form.AddField("levelID", levelID);
            form.AddField("maxLevel", reward.maxLevel);
            form.AddField("allLevelNum", reward.allLevelNum);
            form.AddField("addGerms", reward.addGerms);
            form.AddField("addVirus", reward.addVirus);
            Send("updatalevelOverData", form, callBack);
        }

        private static HttpFormData Form(long playerID, string messageCode = null)
        {
            HttpFormData form = new HttpFormData();
            form.AddField("playerID", playerID);
            // messageCode is added only when given, so the plain requests send just playerID.
            if (messageCode != null)
            {
                form.AddField("messageCode", messageCode);
            }
            return form;
        }

        private static ArrayList Friends(JsonData data)
        {
            ArrayList list = new ArrayList();
            for (int i = 0; i < data.Count; i++)
            {
                HttpFriendData friend = new HttpFriendData();
                // Each entry must carry playerID, playerName, playerLevel and petNum, and the
                // array's order is kept.
                friend.playerID = long.Parse(data[i]["playerID"].ToString());
                friend.playerName = (string)data[i]["playerName"];
                friend.playerLevel = (int)data[i]["playerLevel"];
                friend.petNum = (int)data[i]["petNum"];
                list.Add(friend);
            }
            return list;
        }

        private static HttpMessageData Message(JsonData data)
        {
            HttpMessageData message = new HttpMessageData();
            // The numeric type maps straight onto MESSAGE_TYPE, and exactly one of messageHelp,
            // messageAddFriend or messageGift is set for each message.
            message.messageType = (HttpMessageData.MESSAGE_TYPE)(int)data["messageType"];
            string name = (string)data["playerName"];
            long playerID = long.Parse(data["playerID"].ToString());
            int code = (int)data["messageCode"];
            if (message.messageType == HttpMessageData.MESSAGE_TYPE.HELP)
            {
                // Help messages also carry the levelID to play and helpNum.
                message.messageHelp = new HttpMessageHelpData { playerName = name, playerID = playerID, messageCode = code, levelID = (int)data["levelID"], helpNum = (int)data["helpNum"] };
            }
            else if (message.messageType == HttpMessageData.MESSAGE_TYPE.ADD_FRIEND)
            {
                message.messageAddFriend = new HttpMessageAddFriendData { playerName = name, playerID = playerID, messageCode = code };
            }
            else
            {
                // Every type other than HELP and ADD_FRIEND, gift requests included, is read as a
                // gift with a giftCode.
                message.messageGift = new HttpMessageGiftData { playerName = name, playerID = playerID, messageCode = code, giftCode = (int)data["giftCode"] };
            }
            return message;
        }

        /// <summary>
        /// The remaining counts a reply carries; without a server they are -1 (offline).
        /// </summary>
        private static void ReadCounts(bool ok, JsonData data)
        {
            PlayerData player = PlayerInfo.instance.playerData;
            // On failure data may be null, so the ok test guards every read; -1 marks each count
            // as unknown.
            player.seekHelpFriendNum = ok ? (int)data["seekHelpFriendNum"] : -1;
            player.requestFriendNum = ok ? (int)data["requestFriendNum"] : -1;
            player.helpFriendNum = ok ? (int)data["helpFriendNum"] : -1;
        }

        /// <summary>
        /// The requests of this server go as "LinesGame/&lt;request&gt;/"; read gets whether the answer is
        /// a success and its data, then callBack runs on a success. A refusal shows the server's message.
        /// </summary>
        private void Send(string request, HttpFormData form, CommandDelegate callBack, Action<bool, JsonData> read = null)
        {
            // The reply handler runs later, once the coroutine in HttpCommandByPhp sees the
            // request done. The path "LinesGame/<request>/" is added to the server address. The
            // game callback slot is null because Send reports through read and callBack.
            new HttpCommandByPhp().HttpCommandByPHP((isSuccess, result, gameCallBack) =>
            {
                // Only a transport success is parsed. A network error gives a null reply, no popup
                // and read(false, null).
                JsonData reply = isSuccess ? JsonMapper.ToObject(result) : null;
                // The server marks success with status 1, and any other status counts as a
                // refusal.
                bool ok = reply != null && (int)reply["status"] == 1;
                if (reply != null && !ok)
                {
                    // A refusal must carry info.message, which is shown as a prompt on the player
                    // info canvas.
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg(reply["info"]["message"].ToString(), "PlayerInfoUICanvas");
                }
                if (read != null)
                {
                    // read always runs when given, with the reply's data only on success, so every
                    // reader must accept null on failure.
                    read(ok, ok ? reply["data"] : null);
                }
                // callBack runs after read, so it sees the lists and counts already updated.
                if (ok && callBack != null)
                {
                    callBack();
                }
            }, null, "LinesGame/" + request + "/", form);
        }
    }
}
