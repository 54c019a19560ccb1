using System;

namespace WelroTro.HttpCommand
{
    /// <summary>
    /// Requests of the older social server: friends, invites, gifts, help requests and the inbox.
    /// The replies fill the Http*DataList singletons in WelroTro.HttpCommand.Data.
    /// </summary>
    public class LinesGameHttp
    {
        private static LinesGameHttp _instance = new LinesGameHttp();
        public static LinesGameHttp GetInstance()
        {
            return _instance;
        }

        public void GetFriendList(CommandDelegate callBack, long playerID)
        {
            throw new NotImplementedException();
        }

        public void AddFriend(CommandDelegate callBack, long playerID, long friendID)
        {
            throw new NotImplementedException();
        }

        public void InviteFriendSucess(CommandDelegate callBack, long playerID, long inviterID)
        {
            throw new NotImplementedException();
        }

        public void HelpForFriend(CommandDelegate callBack, long playerID, long friendID, int maxLevel)
        {
            throw new NotImplementedException();
        }

        public void AskForGift(CommandDelegate callBack, long playerID, long friendID, int giftCode, int giftNum)
        {
            throw new NotImplementedException();
        }

        public void GetInviteFriend(CommandDelegate callBack, long playerID)
        {
            throw new NotImplementedException();
        }

        public void GetAddFriend(CommandDelegate callBack, long playerID)
        {
            throw new NotImplementedException();
        }

        public void RequestMessage(CommandDelegate callBack, long playerID)
        {
            throw new NotImplementedException();
        }

        public void ReloadMessageState(CommandDelegate callBack, long playerID, byte[] messageState)
        {
            throw new NotImplementedException();
        }

        public void InspectionHelpCodeState(CommandDelegate callBack, long playerID, string messageCode)
        {
            throw new NotImplementedException();
        }

        public void ReceiveGift(CommandDelegate callBack, long playerID, string messageCode)
        {
            throw new NotImplementedException();
        }

        public void AskForGiftProcessMode(CommandDelegate callBack, long playerID, string messageCode, int mode)
        {
            throw new NotImplementedException();
        }

        public void AddFriendProcessing(CommandDelegate callBack, long playerID, string messageCode, int mode)
        {
            throw new NotImplementedException();
        }

        public void HelpResult(CommandDelegate callBack, long playerID, string messageCode, int result)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reports a won level and what it added (friends see the player's newest level).
        /// </summary>
        public void UpdatalevelOverData(CommandDelegate callBack, long playerID, int levelID, WelroTro.HttpCommand.Data.HttpLevelOverReward reward)
        {
            HttpFormData form = new HttpFormData();
            form.AddField("playerID", playerID);
            form.AddField("levelID", levelID);
            form.AddField("maxLevel", reward.maxLevel);
            form.AddField("allLevelNum", reward.allLevelNum);
            form.AddField("addGerms", reward.addGerms);
            form.AddField("addVirus", reward.addVirus);
            Send("updatalevelOverData", form, callBack);
        }

        /// <summary>
        /// The requests of this server go as "LinesGame/&lt;request&gt;/"; callBack runs when the answer
        /// is a success.
        /// </summary>
        private void Send(string request, HttpFormData form, CommandDelegate callBack)
        {
            new HttpCommandByPhp().HttpCommandByPHP((isSuccess, result, gameCallBack) =>
            {
                if (isSuccess && (int)LitJson.JsonMapper.ToObject(result)["status"] == 1 && callBack != null)
                {
                    callBack();
                }
            }, null, "LinesGame/" + request + "/", form);
        }
    }
}
