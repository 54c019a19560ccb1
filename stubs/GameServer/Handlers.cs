// Game-server stand-in: one handler per request path, reading and changing the stored state and answering in the shape the client parses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using Form = System.Collections.Generic.Dictionary<string, string>;

namespace GameServer
{
    public class Handlers
    {
        readonly State state;
        readonly string tableDir;
        readonly Dictionary<string, Func<Form, JsonData>> actions = new Dictionary<string, Func<Form, JsonData>>();
        string baseUrl;

        public Handlers(State state, string tableDir)
        {
            this.state = state;
            this.tableDir = tableDir;
            actions["GameAddress/getServerAddress"] = Address;
            actions["LoginGame/login"] = Login;
            actions["PlayerShopAction/getAllCountStatus"] = CountStatus;
            actions["SynchroDataAction/index"] = Synchronous;
            actions["PlayerRoleAction/openPlayerRole"] = OpenRole;
            actions["PlayerRoleAction/getAllPlayerRoles"] = f => Ok(RolesJson());
            actions["PlayerRoleAction/changeFightRole"] = ChangeFightRole;
            actions["PlayerRoleAction/upPlayerRoleLevel"] = RoleLevelUp;
            actions["PlayerRoleAction/starUpLevel"] = RoleStarUp;
            actions["PlayerMailAction/getSystemMailList"] = f => Ok(MailListJson());
            actions["PlayerMailAction/getMailDetail"] = MailDetail;
            actions["PlayerMailAction/receiveMailAttachment"] = MailAttachment;
            actions["PlayerMailAction/deleteSystemMail"] = DeleteMail;
            actions["PlayerFriendAction/getFriendMailList"] = f => Ok(FriendMailListJson());
            actions["PlayerFriendAction/deleteFriendMail"] = f => AnswerFriendMail(f, 0);
            actions["PlayerFriendAction/agreeReplyMail"] = f => AnswerFriendMail(f, 2);
            actions["PlayerFriendAction/receiveMailEnergy"] = f => AnswerFriendMail(f, 1);
            actions["PlayerFriendAction/receiveAndReturn"] = ReceiveAndReturn;
            actions["PlayerFriendAction/sendFriendMail"] = SendFriendMail;
            actions["PlayerFriendAction/GetSendMailMark"] = SendMailMark;
            actions["PlayerFriendAction/updateFriendStatus"] = UpdateFriendStatus;
            actions["api/mgp/rank/show"] = Rank;
            actions["api/mgp/rank/my_rank"] = Rank;
            actions["2/statuses/upload.json"] = f => Post(f, "pic");
            actions["2/statuses/upload_url_text.json"] = f => Post(f, "url");
            actions["PlayerShopAction/getShopGoods"] = f => Ok(GoodsListJson(0));
            actions["PlayerShopAction/getShopGoodRecord"] = GoodsRecord;
            actions["PlayerShopAction/playerBuyGoods"] = f => Buy(new List<int> { Int(f, "shopGoodsID") }, new List<int> { Int(f, "shopGoodsNum") });
            actions["PlayerShopAction/buyRoleUpMaterial"] = BuyMaterial;
            actions["PlayerShopAction/getActivitList"] = ActivityList;
            actions["PlayerCardAction/buyMonthCard"] = f => Fail(0, "暂不支持支付");
            actions["PlayerAction/bugShopMenoyGoods"] = f => Fail(0, "暂不支持支付");
            actions["PlayerAction/getDailyTask"] = f => Ok(TasksJson());
            actions["PlayerAction/getDailyTaskReward"] = TaskReward;
            actions["PlayerActivityAction/getSignReceiveRecrod"] = f => Ok(SignJson());
            actions["PlayerActivityAction/getSignReceiveReward"] = SignReward;
            actions["PlayerAction/getLoginAccumReward"] = f => Ok(LoginRewardsJson());
            actions["PlayerAction/receiveLoginNumReward"] = LoginReward;
            actions["PlayerLevelAction/resetCopyLevel"] = ResetCopyLevel;
            actions["PlayerLevelAction/getCopyLevelReward"] = CopyLevelReward;
            actions["PlayerAction/fiveStep"] = FiveStep;
            actions["PlayerAction/fiveStar"] = FiveStar;
            actions["LinesGame/updatalevelOverData"] = LevelOver;
            actions["PlayerLevelAction/getLevelShareReward"] = ShareRewardStatus;
            actions["PlayerLevelAction/addLevelShareReward"] = ShareReward;
            actions["PlayerAction/exchange"] = Exchange;
            actions["PlayerCardAction/getCardStatus"] = f => Ok(StatusJson(CardStatus()));
            actions["PlayerCardAction/receiveFirstCardReward"] = FirstCardReward;
            actions["PlayerActivityUserAction/getActivityUserStatus"] = f => Ok(Status(state.player.prizeMobile == string.Empty ? 1 : 2));
            actions["PlayerActivityUserAction/addActivityUser"] = AddActivityUser;
            actions["PlayerLuckDrawAction/luckDraw"] = LuckDraw;
            actions["PlayerPayAction/smsPay"] = f => f.ContainsKey("smsData") ? SmsPay(f) : StarBox(f);
            actions["LinesGame/getFriendList"] = f => SocialCounts(Obj(), "friendList", SocialPlayersJson(p => p.friend));
            actions["LinesGame/addFriend"] = AddSocialFriend;
            actions["LinesGame/inviteFriendSucess"] = InviteFriendSucess;
            actions["LinesGame/helpForFriend"] = f => AskFriend(f, ref state.social.seekHelpFriendNum);
            actions["LinesGame/askForGift"] = f => AskFriend(f, ref state.social.requestFriendNum);
            actions["LinesGame/getInviteFriend"] = f => Ok(ArrOf(state.social.players.FindAll(p => p.invited), p => SocialPlayerJson(p, "maxLevel")));
            actions["LinesGame/getAddFriend"] = f => Ok(SocialPlayersJson(p => !p.friend));
            actions["LinesGame/requestMessage"] = f => SocialCounts(MessagesJson());
            actions["LinesGame/reloadMessageState"] = ReloadMessageState;
            actions["LinesGame/inspectionHelpCodeState"] = InspectionHelpCode;
            actions["LinesGame/receiveGift"] = ReceiveGift;
            actions["LinesGame/askForGiftProcessMode"] = f => AnswerMessage(f, 0, m => state.social.messages.Remove(m));
            actions["LinesGame/addFriendProcessing"] = f => AnswerMessage(f, 3, m => AcceptFriend(m, Int(f, "mode") == 0));
            actions["LinesGame/helpResult"] = f => AnswerMessage(f, 1, m => HelpResult(m, Int(f, "result")));
        }

        // The reply for a path, or null when no handler knows it.
        public JsonData Handle(string path, Form form, string baseUrl)
        {
            Func<Form, JsonData> action;
            if (!actions.TryGetValue(path, out action))
            {
                return null;
            }
            this.baseUrl = baseUrl;
            state.RefillEnergy();
            return action(form);
        }

        // ---- start, session, sync, roles ----

        JsonData Address(Form f)
        {
            JsonData reply = Ok(new JsonData(baseUrl));
            reply["clientVersion"] = state.config.clientVersion;
            return reply;
        }

        JsonData Login(Form f)
        {
            Version version;
            Version minVersion = Version.Parse(state.config.minVersion);
            if (state.config.forceUpdateUrl != string.Empty)
            {
                return UpdateReply(state.config.forceUpdateUrl);
            }
            if (!Version.TryParse(Get(f, "playerVersion"), out version) || version < minVersion)
            {
                return UpdateReply(state.config.updateUrl);
            }
            Player player = state.player;
            if (player.playerID == 0)
            {
                player.playerID = state.config.newPlayerID;
            }
            player.equipmentID = Get(f, "equipmentID");
            if (f.ContainsKey("suid"))
            {
                player.suid = f["suid"];
            }
            if (f.ContainsKey("channel"))
            {
                player.channel = f["channel"];
            }
            if (player.lastLoginDate != State.Today())
            {
                state.StartDay();
            }
            JsonData data = Obj();
            data["playerID"] = player.playerID.ToString(CultureInfo.InvariantCulture);
            data["payType"] = state.config.payType;
            return Ok(data);
        }

        JsonData UpdateReply(string url)
        {
            JsonData message = Obj();
            message["url"] = url;
            JsonData reply = Fail(-20, string.Empty);
            reply["info"]["message"] = message;
            return reply;
        }

        JsonData CountStatus(Form f)
        {
            JsonData data = Obj();
            // The backpack's badge: an activity offer the player can still buy (within its limit, for diamonds or gold held).
            data["JoinShopActivit"] = StatusJson(state.goods.Exists(g => g.Type == 4 && (g.Purchase == -1 || g.bought < g.Purchase)
                && (g.Diamond > 0 || g.Gold > 0) && g.Diamond <= state.player.diamonds && g.Gold <= state.player.golds) ? 1 : 0);
            data["Mail"] = StatusJson(state.mails.Exists(m => m.mailStatus == 1 || m.attachment.Count > 0) ? 1 : 0);
            data["FriendMail"] = StatusJson(state.friendMails.Count > 0 ? 1 : 0);
            data["Activity"] = StatusJson(state.SignClaimable() || state.LoginRewardClaimable() || state.TaskClaimable() ? 1 : 0);
            data["Shop"] = StatusJson(state.Flag("Shop"));
            data["Sign"] = StatusJson(state.SignClaimable() ? 1 : 0);
            data["luckyCat"] = S(state.Flag("luckyCat"));
            data["exchangeGold"] = S(state.Flag("exchangeGold"));
            data["advertisement"] = StatusJson(state.Flag("advertisement"));
            data["isShare"] = StatusJson(state.Flag("isShare"));
            data["isShowWX"] = StatusJson(state.Flag("isShowWX"));
            data["card"] = StatusJson(state.Flag("card"));
            JsonData cardRecord = Obj();
            cardRecord["card1"] = S(state.Flag("card1"));
            cardRecord["card2"] = S(state.Flag("card2"));
            data["cardRecord"] = cardRecord;
            data["fiveStar"] = StatusJson(state.Flag("fiveStar"));
            data["exchangeCode"] = StatusJson(state.Flag("exchangeCode"));
            return Ok(data);
        }

        // Applies the waiting results the client sends ("level", "copyLevel", "guide", "prop" entries) and answers
        // with everything stored.
        JsonData Synchronous(Form f)
        {
            string text = Get(f, "data");
            JsonData entries;
            try
            {
                entries = text == string.Empty ? Arr() : JsonMapper.ToObject(text);
            }
            catch (JsonException)
            {
                return Fail(-25, "同步数据有误");
            }
            for (int i = 0; i < entries.Count; i++)
            {
                JsonData entry = entries[i];
                string type = (string)entry["type"];
                if (type == "level")
                {
                    AddLevelResult(entry);
                }
                else if (type == "energy")
                {
                    state.SetEnergy(state.player.energy - N(entry["energyNum"]));
                }
                else if (type == "copyLevel")
                {
                    int levelID = N(entry["levelID"]);
                    if (N(entry["winStatus"]) == 1 && !state.copyLevels.Exists(c => c.levelID == levelID))
                    {
                        GrantLevelDrops(levelID, false);
                        CopyLevel copyLevel = new CopyLevel();
                        copyLevel.levelID = levelID;
                        copyLevel.reward = entry["reward"].ToString();
                        state.copyLevels.Add(copyLevel);
                    }
                }
                else if (type == "guide")
                {
                    int guideType = N(entry["guideType"]);
                    GuideStep guide = state.guide.Find(g => g.guideType == guideType);
                    if (guide == null)
                    {
                        guide = new GuideStep();
                        guide.guideType = guideType;
                        state.guide.Add(guide);
                    }
                    guide.step = N(entry["step"]);
                }
                else if (type == "prop")
                {
                    int used = N(entry["useNum"]);
                    state.Grant(N(entry["propID"]), -used);
                    state.CountTask("useProp", used);
                }
            }
            return Ok(SyncData());
        }

        void AddLevelResult(JsonData entry)
        {
            Player player = state.player;
            player.golds += N(entry["rewardGold"]);
            player.germs += N(entry["rewardGerms"]);
            player.mould += N(entry["rewardVirus"]);
            state.CountTask("playLevel", 1);
            if (N(entry["winStatus"]) != 1)
            {
                return;
            }
            state.CountTask("winLevel", 1);
            int levelID = N(entry["levelID"]);
            LevelRecord record = state.levels.Find(l => l.levelID == levelID);
            GrantLevelDrops(levelID, (record == null || record.levelStar != 3) && N(entry["levelStar"]) == 3);
            if (record == null)
            {
                record = new LevelRecord();
                record.levelID = levelID;
                state.levels.Add(record);
            }
            record.levelScore = Math.Max(record.levelScore, N(entry["levelScore"]));
            record.levelStar = Math.Max(record.levelStar, N(entry["levelStar"]));
        }

        // A won level's drops from LevelScoreAndDrops.csv (the first three stars' instead of the normal ones), and the
        // character the level grants.
        void GrantLevelDrops(int levelID, bool firstThreeStars)
        {
            Dictionary<string, string> row = ReadTable("LevelScoreAndDrops.csv").Find(r => r["levelId"] == levelID.ToString(CultureInfo.InvariantCulture));
            if (row == null)
            {
                return;
            }
            Grant(firstThreeStars ? row["firstThreeStar"] : row["normalWin"], firstThreeStars ? row["firstThreeStarCount"] : row["normalWinCount"], 1);
            int roleID = int.Parse(row["roleId"]);
            if (roleID > 0)
            {
                AddRole(roleID);
            }
        }

        JsonData SyncData()
        {
            Player p = state.player;
            JsonData player = Obj();
            player["energyNum"] = S(p.energy);
            player["maxEnergyNum"] = S(p.maxEnergy);
            player["goldsNum"] = S(p.golds);
            player["diamondsNum"] = S(p.diamonds);
            player["germsNum"] = S(p.germs);
            player["mouldNum"] = S(p.mould);
            player["refillTime"] = p.refillTime;
            player["loginDayNum"] = S(p.loginDayNum);
            player["vip"] = S(p.vip);
            player["fiveStar"] = S(p.fiveStar);
            JsonData data = Obj();
            data["player"] = player;
            data["luckDrawNum"] = S(p.luckDrawNum);
            data["luckDrawFreeTime"] = S(p.luckDrawFreeTime);
            data["LuckyFreeTime"] = S(p.luckyFreeTime);
            data["monthCard"] = ArrOf(p.monthCard, card => card);
            JsonData vip = Obj();
            vip["amount"] = S(p.vipAmount);
            vip["vipStatus"] = ArrOf(p.vipStatus, status => S(status));
            data["vip"] = vip;
            data["prop"] = ArrOf(state.props, PropTextJson);
            data["level"] = ArrOf(state.levels, record =>
            {
                JsonData one = Obj();
                one["levelID"] = S(record.levelID);
                one["levelScore"] = S(record.levelScore);
                one["levelStar"] = S(record.levelStar);
                return one;
            });
            data["copyLevel"] = ArrOf(state.copyLevels, record =>
            {
                JsonData one = Obj();
                one["levelID"] = S(record.levelID);
                return one;
            });
            data["role"] = RolesJson();
            data["story"] = ArrOf(state.guide, guide =>
            {
                JsonData pair = Arr();
                pair.Add(S(guide.guideType));
                pair.Add(S(guide.step));
                return pair;
            });
            JsonData energyMark = Obj();
            energyMark["energyNum"] = S(p.energyMarkNum);
            energyMark["hourEnergySeconds"] = S(State.SecondsLeft(p.hourEnergy));
            energyMark["dayEnergySeconds"] = S(State.SecondsLeft(p.dayEnergy));
            energyMark["hourEnergy"] = p.hourEnergy;
            energyMark["dayEnergy"] = p.dayEnergy;
            data["energyMark"] = energyMark;
            return data;
        }

        JsonData RolesJson()
        {
            return ArrOf(state.roles, role =>
            {
                JsonData one = Obj();
                one["roleID"] = S(role.roleID);
                one["roleLevel"] = S(role.roleLevel);
                one["roleStar"] = S(role.roleStar);
                one["fightStatus"] = S(role.fightStatus);
                return one;
            });
        }

        JsonData OpenRole(Form f)
        {
            int roleID = Int(f, "roleID");
            if (BasicRow(roleID) == null)
            {
                return Fail(0, "没有这个角色");
            }
            AddRole(roleID);
            return Ok(Obj());
        }

        void AddRole(int roleID)
        {
            if (!state.roles.Exists(r => r.roleID == roleID))
            {
                Role role = new Role();
                role.roleID = roleID;
                state.roles.Add(role);
            }
        }

        JsonData ChangeFightRole(Form f)
        {
            int roleID = Int(f, "roleID");
            if (!state.roles.Exists(r => r.roleID == roleID))
            {
                return Fail(0, "未拥有这个角色");
            }
            // One role of a colour fights: the chosen one replaces the others of its colour.
            string color = BasicRow(roleID)["color"];
            foreach (Role role in state.roles.FindAll(r => BasicRow(r.roleID)["color"] == color))
            {
                role.fightStatus = role.roleID == roleID ? 1 : 0;
            }
            return Ok(Obj());
        }

        // The cost of the next level is the row of the role's level table for its current level: goods are currency
        // types (0 gold, 1 diamonds, 2 germs, 3 virus) with their counts.
        JsonData RoleLevelUp(Form f)
        {
            Role role = state.roles.Find(r => r.roleID == Int(f, "roleID"));
            Dictionary<string, string> basic = role == null ? null : BasicRow(role.roleID);
            if (basic == null)
            {
                return Fail(0, "未拥有这个角色");
            }
            if (role.roleLevel >= int.Parse(basic["maxLevel"]))
            {
                return Fail(0, "角色已是最高等级");
            }
            string table = basic["levelDataListId"] == "2" ? "Character_Level_Data_1.csv" : "Character_Level_Data.csv";
            Dictionary<string, string> row = ReadTable(table).Find(r => r["level"] == role.roleLevel.ToString(CultureInfo.InvariantCulture));
            if (row == null)
            {
                return Fail(0, "没有这一级的升级消耗");
            }
            string[] goods = row["goods"].Split('|');
            string[] counts = row["goodsNum"].Split('|');
            for (int i = 0; i < goods.Length; i++)
            {
                if (Currency(int.Parse(goods[i])) < int.Parse(counts[i]))
                {
                    return Fail(0, "材料不足");
                }
            }
            for (int i = 0; i < goods.Length; i++)
            {
                Currency(int.Parse(goods[i])) -= int.Parse(counts[i]);
            }
            role.roleLevel++;
            return Ok(Obj());
        }

        // Star s (1 to 4) needs role level 5*s, the fragments and gold of the role's <s>StarUpNum and takes the
        // fragment item of oneStarUpNeed, as the client's star-up board counts them.
        JsonData RoleStarUp(Form f)
        {
            Role role = state.roles.Find(r => r.roleID == Int(f, "roleID"));
            Dictionary<string, string> basic = role == null ? null : BasicRow(role.roleID);
            if (basic == null)
            {
                return Fail(0, "未拥有这个角色");
            }
            int star = role.roleStar + 1;
            if (star > Math.Min(4, int.Parse(basic["maxStar"])))
            {
                return Fail(0, "角色已是最高星级");
            }
            if (role.roleLevel < star * 5)
            {
                return Fail(0, "角色等级不足");
            }
            string[] names = { "one", "two", "three", "four" };
            string[] need = basic[names[star - 1] + "StarUpNum"].Split('|');
            int stoneID = int.Parse(basic["oneStarUpNeed"].Split('|')[0]);
            int stones = int.Parse(need[0]);
            int gold = need.Length > 1 ? int.Parse(need[1]) : 0;
            if (state.PropNum(stoneID) < stones || state.player.golds < gold)
            {
                return Fail(0, "碎片或金币不足");
            }
            state.Grant(stoneID, -stones);
            state.player.golds -= gold;
            role.roleStar = star;
            return Ok(Obj());
        }

        ref int Currency(int type)
        {
            switch (type)
            {
                case 0:
                    return ref state.player.golds;
                case 1:
                    return ref state.player.diamonds;
                case 2:
                    return ref state.player.germs;
                case 3:
                    return ref state.player.mould;
            }
            throw new ArgumentException("currency type " + type);
        }

        Dictionary<string, string> BasicRow(int roleID)
        {
            return ReadTable("Character_Basic_Data.csv").Find(r => r["id"] == roleID.ToString(CultureInfo.InvariantCulture));
        }

        void Grant(List<PropCount> props)
        {
            foreach (PropCount prop in props)
            {
                state.Grant(prop.propID, prop.propNum);
            }
        }

        // The items of a '|'-separated id list (empty: none), each with the matching count of counts times times.
        void Grant(string ids, string counts, int times)
        {
            string[] idList = ids.Split('|');
            string[] countList = counts.Split('|');
            for (int i = 0; ids != string.Empty && i < idList.Length; i++)
            {
                state.Grant(int.Parse(idList[i]), int.Parse(countList[i]) * times);
            }
        }

        // A ';'-separated game table with a header line, as the client reads it; each row maps column name to text.
        List<Dictionary<string, string>> ReadTable(string name)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            string[] lines = File.ReadAllLines(Path.Combine(tableDir, "Text_Data", name));
            string[] header = lines[0].Split(';');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() == string.Empty)
                {
                    continue;
                }
                string[] fields = lines[i].Split(';');
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int c = 0; c < header.Length && c < fields.Length; c++)
                {
                    row[header[c].Trim()] = fields[c].Trim();
                }
                rows.Add(row);
            }
            return rows;
        }

        // ---- system mail ----

        JsonData MailListJson()
        {
            return ArrOf(state.mails, mail =>
            {
                JsonData one = Obj();
                one["id"] = S(mail.id);
                one["senderID"] = mail.senderID;
                one["mailTitle"] = mail.mailTitle;
                one["mailStatus"] = S(mail.mailStatus);
                one["attachmentStatus"] = S(mail.attachment.Count > 0 ? 2 : 1);
                one["createTime"] = mail.createTime;
                return one;
            });
        }

        JsonData MailDetail(Form f)
        {
            Mail mail = state.mails.Find(m => m.id == Int(f, "id"));
            if (mail == null)
            {
                return Fail(0, "没有这封邮件");
            }
            mail.mailStatus = 2;
            JsonData data = Obj();
            data["id"] = S(mail.id);
            data["mailContent"] = mail.mailContent;
            data["attachment"] = PropsJson(mail.attachment);
            return Ok(data);
        }

        // With an id the attachment of that mail, without one those of every mail; a mail whose attachment is
        // taken is deleted.
        JsonData MailAttachment(Form f)
        {
            List<Mail> taken;
            if (f.ContainsKey("id"))
            {
                taken = state.mails.FindAll(m => m.id == Int(f, "id") && m.attachment.Count > 0);
                if (taken.Count == 0)
                {
                    return Fail(0, "没有可领取的附件");
                }
            }
            else
            {
                taken = state.mails.FindAll(m => m.attachment.Count > 0);
            }
            List<PropCount> received = new List<PropCount>();
            foreach (Mail mail in taken)
            {
                Grant(mail.attachment);
                received.AddRange(mail.attachment);
                state.mails.Remove(mail);
            }
            JsonData data = Obj();
            data["list"] = MailListJson();
            data["attachment"] = PropsJson(received);
            return Ok(data);
        }

        // Deletes every mail that holds no attachment still to be received.
        JsonData DeleteMail(Form f)
        {
            state.mails.RemoveAll(m => m.attachment.Count == 0);
            return Ok(MailListJson());
        }

        // ---- friends (friend mail and the Weibo rank lists) ----

        JsonData FriendMailListJson()
        {
            return ArrOf(state.friendMails, mail =>
            {
                JsonData one = Obj();
                one["id"] = S(mail.id);
                one["friendType"] = S(mail.friendType);
                one["mailContent"] = mail.mailContent;
                one["sender_suid"] = mail.senderSuid.ToString(CultureInfo.InvariantCulture);
                return one;
            });
        }

        // friendType 1: a friend sent energy (receiving gives 1 energy); 2: a friend asks for energy (agreeing sends
        // it). wantType 0 ignores either kind. Without a MailID every mail of that kind is answered.
        JsonData AnswerFriendMail(Form f, int wantType)
        {
            List<FriendMail> mails = state.friendMails.FindAll(m => (wantType == 0 || m.friendType == wantType) && (!f.ContainsKey("MailID") || m.id == Int(f, "MailID")));
            if (mails.Count == 0)
            {
                return Fail(0, "没有这封好友邮件");
            }
            foreach (FriendMail mail in mails)
            {
                if (wantType == 1)
                {
                    state.Grant(state.currencyProps.energy, 1);
                }
                state.friendMails.Remove(mail);
            }
            return Ok(Obj());
        }

        JsonData ReceiveAndReturn(Form f)
        {
            // The friends' energy gifts, as the list shows them; requests and other senders' mail stay.
            List<FriendMail> gifts = state.friendMails.FindAll(m => m.friendType == 1 && state.friends.Exists(fr => fr.suid == m.senderSuid));
            int energy = gifts.Count;
            state.Grant(state.currencyProps.energy, energy);
            state.friendMails.RemoveAll(gifts.Contains);
            JsonData data = Obj();
            data["MailList"] = FriendMailListJson();
            data["Num"] = energy;
            return Ok(data);
        }

        // type 1 sends a friend energy, type 2 asks for it; each once a day per friend.
        JsonData SendFriendMail(Form f)
        {
            long suid = long.Parse(Get(f, "suid"), CultureInfo.InvariantCulture);
            int type = Int(f, "type");
            if (!state.friends.Exists(fr => fr.suid == suid) || (type != 1 && type != 2))
            {
                return Fail(0, "没有这个好友");
            }
            if (state.friendMarks.Exists(m => m.accepterSuid == suid && m.type == type && m.date == State.Today()))
            {
                return Fail(0, "今天已经送过了");
            }
            FriendMark mark = new FriendMark();
            mark.accepterSuid = suid;
            mark.type = type;
            mark.date = State.Today();
            state.friendMarks.Add(mark);
            return Ok(Obj());
        }

        JsonData SendMailMark(Form f)
        {
            JsonData data = Obj();
            data["MarkList"] = MarksJson(1);
            data["AskFor"] = MarksJson(2);
            data["CloseStatus"] = S(state.player.friendStatus);
            return Ok(data);
        }

        JsonData MarksJson(int type)
        {
            return ArrOf(state.friendMarks.FindAll(m => m.type == type && m.date == State.Today()), mark =>
            {
                JsonData one = Obj();
                one["accepter_suid"] = mark.accepterSuid.ToString(CultureInfo.InvariantCulture);
                return one;
            });
        }

        JsonData UpdateFriendStatus(Form f)
        {
            int type = Int(f, "type");
            if (type != 1 && type != 2)
            {
                return Fail(0, "类型有误");
            }
            state.player.friendStatus = type;
            return Ok(Obj());
        }

        // The Weibo rank lists: the player and the friends. rank_key 1 ranks the level rank_group by its score (those
        // who played it, and the player); otherwise highest level first, score being the level followed by six
        // digits of that level's score. ex is the stars.
        JsonData Rank(Form f)
        {
            int level = Get(f, "rank_key") == "1" ? Int(f, "rank_group") : 0;
            List<Friend> entries = new List<Friend>(state.friends);
            Friend me = new Friend();
            me.levels = state.levels;
            if (!long.TryParse(state.player.suid, NumberStyles.Integer, CultureInfo.InvariantCulture, out me.suid))
            {
                me.suid = state.player.playerID;
            }
            me.name = state.player.name;
            me.avatar = state.player.avatar;
            foreach (LevelRecord record in state.levels)
            {
                me.star += record.levelStar;
                if (record.levelID > me.level)
                {
                    me.level = record.levelID;
                    me.score = record.levelScore;
                }
            }
            entries.Add(me);
            // scope 1: the national list, also holding the players the server knows (the player's friends among them).
            if (Get(f, "scope") == "1")
            {
                entries.AddRange(state.social.players.ConvertAll(p => new Friend { suid = p.playerID, name = p.playerName, level = p.playerLevel, levels = p.levels }));
            }
            if (level > 0)
            {
                Friend mine = null;
                entries = entries.FindAll(e => e == me || e.levels.Exists(r => r.levelID == level)).ConvertAll(e =>
                {
                    LevelRecord record = e.levels.Find(r => r.levelID == level) ?? new LevelRecord();
                    Friend one = new Friend { suid = e.suid, name = e.name, avatar = e.avatar, level = level, score = record.levelScore, star = record.levelStar };
                    mine = e == me ? one : mine;
                    return one;
                });
                me = mine;
            }
            entries.Sort((a, b) => a.level != b.level ? b.level.CompareTo(a.level) : b.score.CompareTo(a.score));
            if (Int(f, "count") > 0 && entries.Count > Int(f, "count"))
            {
                entries.RemoveRange(Int(f, "count"), entries.Count - Int(f, "count"));
            }
            JsonData ranks = Arr();
            JsonData reply = Obj();
            for (int i = 0; i < entries.Count; i++)
            {
                Friend entry = entries[i];
                JsonData user = Obj();
                user["id"] = entry.suid;
                user["name"] = entry.name;
                user["avatar_large"] = entry.avatar;
                JsonData one = Obj();
                one["user"] = user;
                one["order"] = i + 1;
                one["ex"] = S(entry.star);
                one["score"] = (level > 0 ? entry.score : entry.level * 1000000L + Math.Min(entry.score, 999999)).ToString(CultureInfo.InvariantCulture);
                ranks.Add(one);
                if (entry == me)
                {
                    reply["my_rank"] = one;
                }
            }
            reply["ranks"] = ranks;
            reply["total_number"] = ranks.Count;
            return reply;
        }

        // ---- shop and activities ----

        // type 0: every good; otherwise the goods of that shop type.
        JsonData GoodsListJson(int type)
        {
            return ArrOf(state.goods.FindAll(g => type == 0 || g.Type == type), g =>
            {
                JsonData one = Obj();
                one["id"] = S(g.id);
                one["Type"] = S(g.Type);
                one["Name"] = g.Name;
                one["Description"] = g.Description;
                one["Diamond"] = S(g.Diamond);
                one["Gold"] = S(g.Gold);
                one["Money"] = S(g.Money);
                one["AppleID"] = g.AppleID;
                one["IconFileName"] = g.IconFileName;
                one["PropID"] = g.PropID;
                one["PropCount"] = g.PropCount;
                one["Purchase"] = S(g.Purchase);
                one["IsShow"] = S(g.IsShow);
                one["Discount"] = S(g.Discount);
                one["DiscountPrice"] = S(g.DiscountPrice);
                one["Item_NextShopID"] = S(g.NextShopID);
                one["Sort"] = S(g.Sort);
                one["GiveDiamonds"] = S(g.GiveDiamonds);
                one["status"] = S(g.status);
                return one;
            });
        }

        JsonData GoodsRecord(Form f)
        {
            JsonData list = ArrOf(state.goods.FindAll(g => g.Purchase != -1), g =>
            {
                JsonData one = Obj();
                one["shopID"] = S(g.id);
                one["surplusNum"] = S(g.Purchase - g.bought);
                return one;
            });
            return Ok(list);
        }

        // Buys goods with diamonds or gold: all of them or none. Goods priced in money are refused: no payments here.
        JsonData Buy(List<int> ids, List<int> nums)
        {
            int diamonds = 0;
            int golds = 0;
            List<Goods> goods = new List<Goods>();
            for (int i = 0; i < ids.Count; i++)
            {
                Goods g = state.goods.Find(x => x.id == ids[i]);
                if (g == null || nums[i] <= 0)
                {
                    return Fail(0, "没有这个商品");
                }
                if (g.Purchase != -1 && g.bought + nums[i] > g.Purchase)
                {
                    return Fail(0, "已达购买上限");
                }
                if (g.Diamond <= 0 && g.Gold <= 0 && g.Money > 0)
                {
                    return Fail(0, "暂不支持支付");
                }
                diamonds += g.Diamond * nums[i];
                golds += g.Gold * nums[i];
                goods.Add(g);
            }
            if (diamonds > state.player.diamonds || golds > state.player.golds)
            {
                return Fail(0, "钻石或金币不足");
            }
            state.player.diamonds -= diamonds;
            state.player.golds -= golds;
            for (int i = 0; i < goods.Count; i++)
            {
                Grant(goods[i].PropID, goods[i].PropCount, nums[i]);
                goods[i].bought += nums[i];
            }
            return Ok(Obj());
        }

        // propArr: [{"shopID":…, "shopNum":…}, …]
        JsonData BuyMaterial(Form f)
        {
            JsonData items = JsonMapper.ToObject(Get(f, "propArr") == string.Empty ? "[]" : Get(f, "propArr"));
            List<int> ids = new List<int>();
            List<int> nums = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                ids.Add(N(items[i]["shopID"]));
                nums.Add(N(items[i]["shopNum"]));
            }
            return ids.Count == 0 ? Fail(0, "没有要购买的商品") : Buy(ids, nums);
        }

        // Activities (the sign, task, login-reward, top-up, month-card and shake-tree ones show a badge while something
        // can be claimed; the Chengqi and notice pages, holding nothing to claim, the one stored with them; the top-up and
        // month card are finished once their prize is taken) and the activity goods (shop type 4).
        JsonData ActivityList(Form f)
        {
            JsonData list = ArrOf(state.activities, a =>
            {
                int status = a.status;
                bool finished = false;
                if (a.Type == 2)
                {
                    status = state.SignClaimable() ? 1 : 0;
                }
                else if (a.Type == 3)
                {
                    status = state.TaskClaimable() ? 1 : 0;
                }
                else if (a.Type == 6)
                {
                    status = state.LoginRewardClaimable() ? 1 : 0;
                }
                else if (a.Type == 4)
                {
                    finished = state.player.prizeMobile != string.Empty;
                    status = state.player.vipAmount >= 168 && !finished ? 1 : 0;
                }
                else if (a.Type == 5)
                {
                    finished = CardStatus() == 3;
                    status = CardStatus() == 2 ? 1 : 0;
                }
                else if (a.Type == 7)
                {
                    status = state.player.luckDrawFreeUsed < state.luckDraw.free ? 1 : 0;
                }
                JsonData one = Obj();
                one["id"] = S(a.id);
                one["Type"] = S(a.Type);
                one["Name"] = a.Name;
                one["Description"] = a.Description;
                one["FunButtonText"] = a.FunButtonText;
                one["OpenURL"] = a.OpenURL;
                one["status"] = S(status);
                one["resultStatus"] = S(finished ? 2 : 1);
                one["IconFileName"] = a.IconFileName;
                return one;
            });
            JsonData data = Obj();
            data["activity"] = list;
            data["Goods"] = GoodsListJson(4);
            return Ok(data);
        }

        JsonData TasksJson()
        {
            return ArrOf(state.tasks, task =>
            {
                JsonData reward = Obj();
                reward["propID"] = S(task.propID);
                reward["propNum"] = S(task.propNum);
                JsonData one = Obj();
                one["taskID"] = S(task.taskID);
                one["taskNum"] = S(task.taskNum);
                one["taskStatus"] = S(State.TaskDone(task) ? 2 : 1);
                one["rewardStatus"] = S(task.rewardStatus);
                one["rewardID"] = reward;
                return one;
            });
        }

        JsonData TaskReward(Form f)
        {
            DailyTask task = state.tasks.Find(t => t.taskID == Int(f, "taskID"));
            if (task == null || !State.TaskDone(task))
            {
                return Fail(0, "任务未完成");
            }
            if (task.rewardStatus != 1)
            {
                return Fail(0, "奖励已领取");
            }
            task.rewardStatus = 2;
            state.Grant(task.propID, task.propNum);
            return Ok(Obj());
        }

        JsonData SignJson()
        {
            JsonData list = ArrOf(state.sign.rewards, reward =>
            {
                JsonData one = Obj();
                one["signNum"] = reward.signNum;
                one["propID"] = reward.propID;
                one["propNum"] = reward.propNum;
                one["status"] = reward.status;
                return one;
            });
            JsonData data = Obj();
            data["signDayNum"] = state.sign.signDayNum;
            data["data"] = list;
            return data;
        }

        JsonData SignReward(Form f)
        {
            SignReward reward = state.sign.rewards.Find(r => r.signNum == Int(f, "signNum"));
            if (reward == null || reward.signNum > state.sign.signDayNum)
            {
                return Fail(0, "这一天还没有签到");
            }
            if (reward.status != 1)
            {
                return Fail(0, "奖励已领取");
            }
            reward.status = 2;
            state.Grant(reward.propID, reward.propNum);
            JsonData data = Obj();
            data["propID"] = reward.propID;
            data["propNum"] = reward.propNum;
            return Ok(data);
        }

        JsonData LoginRewardsJson()
        {
            return ArrOf(state.loginRewards, reward =>
            {
                JsonData one = Obj();
                one["id"] = S(reward.id);
                one["reward"] = PropsJson(reward.reward);
                one["status"] = S(reward.status);
                return one;
            });
        }

        JsonData LoginReward(Form f)
        {
            LoginReward reward = state.loginRewards.Find(r => r.id == Int(f, "dayNum"));
            if (reward == null || reward.id > state.player.loginDayNum)
            {
                return Fail(0, "登录天数不足");
            }
            if (reward.status != 1)
            {
                return Fail(0, "奖励已领取");
            }
            reward.status = 2;
            Grant(reward.reward);
            return Ok(Obj());
        }

        // ---- copy levels ----

        JsonData ResetCopyLevel(Form f)
        {
            int ticket = state.config.copyResetPropID;
            if (state.PropNum(ticket) <= 0)
            {
                return Fail(0, "没有重置券");
            }
            state.Grant(ticket, -1);
            state.copyLevels.Clear();
            return Ok(Obj());
        }

        // The extra rewards for 5 and 10 copy levels passed, and the seconds until the copy levels reset.
        JsonData CopyLevelReward(Form f)
        {
            JsonData data = Obj();
            data["5"] = PropJson(state.copyReward.reward5);
            data["10"] = PropJson(state.copyReward.reward10);
            data["secondNum"] = State.SecondsToMidnight();
            return Ok(data);
        }

        // ---- battle ----

        // Five more moves when out of moves, for 20 diamonds.
        JsonData FiveStep(Form f)
        {
            if (state.player.diamonds < 20)
            {
                return Fail(0, "钻石不足");
            }
            state.player.diamonds -= 20;
            return Ok(Obj());
        }

        // The reward for rating the game, once.
        JsonData FiveStar(Form f)
        {
            if (state.player.fiveStar != 0)
            {
                return Fail(0, "已领取");
            }
            state.player.fiveStar = 1;
            state.Grant(state.currencyProps.diamonds, 20);
            JsonData reward = Obj();
            reward["propID"] = state.currencyProps.diamonds;
            reward["propNum"] = 20;
            JsonData rewards = Arr();
            rewards.Add(reward);
            return Ok(rewards);
        }

        // A won level reported to the friends' side: the player's number of levels played.
        JsonData LevelOver(Form f)
        {
            state.player.allLevelNum = Math.Max(state.player.allLevelNum, Int(f, "allLevelNum"));
            return Ok(Obj());
        }

        // The gold the day's first share of each kind (type) gives, and whether it is still to be had ("2") or taken ("1").
        JsonData ShareRewardStatus(Form f)
        {
            JsonData reward = Obj();
            reward["propID"] = state.currencyProps.gold;
            reward["propNum"] = state.config.shareGold;
            JsonData data = Obj();
            data["reward"] = reward;
            data["status"] = state.sharedToday.Contains(Int(f, "type")) ? "1" : "2";
            return Ok(data);
        }

        // A share: the day's first of its kind gives the gold; later ones give nothing (an empty data object).
        JsonData ShareReward(Form f)
        {
            JsonData data = Obj();
            if (state.sharedToday.Contains(Int(f, "type")))
            {
                return Ok(data);
            }
            state.sharedToday.Add(Int(f, "type"));
            state.Grant(state.currencyProps.gold, state.config.shareGold);
            data["propID"] = state.currencyProps.gold;
            data["propNum"] = state.config.shareGold;
            return Ok(data);
        }

        // A post on the player's Weibo timeline (a picture uploaded or a picture's address): the new status.
        JsonData Post(Form f, string picture)
        {
            if (Get(f, "status") == string.Empty || !f.ContainsKey(picture))
            {
                JsonData error = Obj();
                error["error"] = "status or " + picture + " missing";
                error["error_code"] = 10016;
                return error;
            }
            state.posts++;
            JsonData post = Obj();
            post["id"] = state.posts;
            post["text"] = Get(f, "status");
            return post;
        }

        // The map's star boxes (starbox.csv): with a BoxID the box is claimed once the player's stars reach its need;
        // without, the boxes claimed so far.
        JsonData StarBox(Form f)
        {
            if (!f.ContainsKey("BoxID"))
            {
                JsonData claimed = Arr();
                state.starBoxes.ForEach(id => claimed.Add(id));
                return Ok(claimed);
            }
            int boxID = Int(f, "BoxID");
            Dictionary<string, string> row = ReadTable("starbox.csv").Find(r => r["boxID"] == boxID.ToString(CultureInfo.InvariantCulture));
            if (row == null)
            {
                return Fail(0, "没有这个宝箱");
            }
            if (state.starBoxes.Contains(boxID))
            {
                return Fail(0, "宝箱已领取");
            }
            int stars = 0;
            state.levels.ForEach(l => stars += l.levelStar);
            if (stars < int.Parse(row["needStar"]))
            {
                return Fail(0, "星星不足");
            }
            Grant(row["propIDs"], row["propNums"], 1);
            state.starBoxes.Add(boxID);
            return Ok(Obj());
        }

        // ---- reply helpers ----

        public static JsonData Ok(JsonData data)
        {
            JsonData reply = Obj();
            reply["status"] = 1;
            reply["data"] = data;
            reply["info"] = Obj();
            reply["info"]["message"] = string.Empty;
            return reply;
        }

        public static JsonData Fail(int status, string message)
        {
            JsonData reply = Obj();
            reply["status"] = status;
            reply["info"] = Obj();
            reply["info"]["message"] = message;
            return reply;
        }

        static JsonData StatusJson(int status)
        {
            JsonData one = Obj();
            one["status"] = S(status);
            return one;
        }

        static JsonData PropJson(PropCount prop)
        {
            JsonData one = Obj();
            one["propID"] = prop.propID;
            one["propNum"] = prop.propNum;
            return one;
        }

        // The same with the numbers as text.
        static JsonData PropTextJson(PropCount prop)
        {
            JsonData one = Obj();
            one["propID"] = S(prop.propID);
            one["propNum"] = S(prop.propNum);
            return one;
        }

        static JsonData PropsJson(List<PropCount> props)
        {
            return ArrOf(props, PropJson);
        }

        // A JSON array with one entry per item.
        static JsonData ArrOf<T>(IEnumerable<T> items, Func<T, JsonData> entry)
        {
            JsonData list = Arr();
            foreach (T item in items)
            {
                list.Add(entry(item));
            }
            return list;
        }

        static JsonData Obj()
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            return data;
        }

        static JsonData Arr()
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Array);
            return data;
        }

        static JsonData S(int value)
        {
            return new JsonData(value.ToString(CultureInfo.InvariantCulture));
        }

        // A number the client sent, as a JSON number or as text.
        static int N(JsonData value)
        {
            if (value.IsString)
            {
                return int.Parse((string)value, CultureInfo.InvariantCulture);
            }
            return value.IsLong ? (int)(long)value : (int)value;
        }

        static string Get(Form f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : string.Empty;
        }

        static int Int(Form f, string name)
        {
            int value;
            return int.TryParse(Get(f, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        // ---- redeem codes ----

        // A known code not used yet gives its reward once; the reward list is the answer.
        JsonData Exchange(Form f)
        {
            RedeemCode code = state.redeemCodes.Find(c => c.code == Get(f, "redeemCode").Trim());
            if (code == null)
            {
                return Fail(0, "兑换码无效");
            }
            if (code.used != 0)
            {
                return Fail(0, "兑换码已使用");
            }
            code.used = 1;
            Grant(code.reward);
            return Ok(PropsJson(code.reward));
        }
    
        // ---- activity centre: month card, top-up prize, lucky draw ----

        // 1 no month card, 2 a card and its first reward waiting, 3 that reward received.
        int CardStatus()
        {
            if (!state.player.monthCard.Exists(c => c != string.Empty && c != "0"))
            {
                return 1;
            }
            return state.Flag("firstCardReward") == 1 ? 3 : 2;
        }

        JsonData FirstCardReward(Form f)
        {
            if (CardStatus() != 2)
            {
                return Fail(0, CardStatus() == 1 ? "没有月卡" : "奖励已领取");
            }
            state.flags["firstCardReward"] = 1;
            Grant(state.cardReward);
            return Ok(ArrOf(state.cardReward, PropTextJson));
        }

        static JsonData Status(int status)
        {
            JsonData one = Obj();
            one["status"] = status;
            return one;
        }

        // The prize of the top-up event: a phone number, given twice, once the player has topped up 168.
        JsonData AddActivityUser(Form f)
        {
            string mobile = Get(f, "mobile");
            if (state.player.vipAmount < 168 || mobile.Length != 11 || mobile != Get(f, "verifyMobile") || !long.TryParse(mobile, out long _))
            {
                return Fail(0, "手机号有误或充值未满168元");
            }
            state.player.prizeMobile = mobile;
            return Ok(Obj());
        }

        // A free draw while the day's free draws last, else a paid one (diamonds and one of the bought draws);
        // the multiple and the gold won come round in turn.
        JsonData LuckDraw(Form f)
        {
            Player p = state.player;
            if (p.luckDrawFreeUsed >= state.luckDraw.free)
            {
                if (p.luckDrawNum <= 0 || p.diamonds < state.luckDraw.cost)
                {
                    return Fail(0, p.luckDrawNum <= 0 ? "本日兑换次数已用光" : "钻石不足请及时充值");
                }
                p.luckDrawNum--;
                p.diamonds -= state.luckDraw.cost;
            }
            else
            {
                p.luckDrawFreeUsed++;
            }
            int multiple = state.luckDraw.multiples[state.luckDraw.draws++ % state.luckDraw.multiples.Count];
            state.Grant(state.currencyProps.gold, state.luckDraw.gold * multiple);
            JsonData data = Obj();
            data["multiple"] = multiple;
            data["reward"] = state.luckDraw.gold * multiple;
            return Ok(data);
        }
    
        // Text-message payment reports the client queued: kept; no payment is granted here.
        JsonData SmsPay(Form f)
        {
            JsonData reports = JsonMapper.ToObject(Get(f, "smsData"));
            for (int i = 0; i < reports.Count; i++)
            {
                state.smsPays.Add((string)reports[i]);
            }
            return Ok(Obj());
        }

        // ---- the older social server (LinesGame/...) ----

        JsonData SocialPlayerJson(SocialPlayer p, string levelName)
        {
            JsonData one = Obj();
            one["playerID"] = p.playerID;
            one["playerName"] = p.playerName;
            one[levelName] = p.playerLevel;
            one["petNum"] = p.petNum;
            return one;
        }

        JsonData SocialPlayersJson(Predicate<SocialPlayer> which)
        {
            return ArrOf(state.social.players.FindAll(which), p => SocialPlayerJson(p, "playerLevel"));
        }

        SocialPlayer SocialPlayer(Form f, string name)
        {
            long id;
            long.TryParse(Get(f, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
            return state.social.players.Find(p => p.playerID == id);
        }

        // The reply data with the day's remaining counts added.
        JsonData SocialCounts(JsonData data, string name = null, JsonData value = null)
        {
            if (name != null)
            {
                data[name] = value;
            }
            data["seekHelpFriendNum"] = state.social.seekHelpFriendNum;
            data["requestFriendNum"] = state.social.requestFriendNum;
            data["helpFriendNum"] = state.social.helpFriendNum;
            return Ok(data);
        }

        JsonData AddSocialFriend(Form f)
        {
            SocialPlayer player = SocialPlayer(f, "friendID");
            if (player == null || player.friend)
            {
                return Fail(0, player == null ? "没有这个玩家" : "已经是好友");
            }
            player.friend = true;
            return Ok(Obj());
        }

        // The player who invited this one, reported once.
        JsonData InviteFriendSucess(Form f)
        {
            SocialPlayer inviter = SocialPlayer(f, "inviterID");
            if (inviter == null || state.social.inviterID != 0)
            {
                return Fail(0, inviter == null ? "没有这个玩家" : "已经填写过邀请人");
            }
            state.social.inviterID = inviter.playerID;
            return Ok(Obj());
        }

        // A help or gift request sent to a friend uses one of the day's count.
        JsonData AskFriend(Form f, ref int left)
        {
            SocialPlayer friend = SocialPlayer(f, "friendID");
            if (friend == null || !friend.friend || left <= 0)
            {
                return Fail(0, friend == null || !friend.friend ? "不是好友" : "次数已用尽");
            }
            left--;
            return SocialCounts(Obj());
        }

        JsonData MessagesJson()
        {
            JsonData data = Obj();
            data["newMessageNum"] = state.social.messages.FindAll(m => !m.read).Count;
            data["messageList"] = ArrOf(state.social.messages, m =>
            {
                SocialPlayer sender = state.social.players.Find(p => p.playerID == m.playerID);
                JsonData one = Obj();
                one["messageCode"] = m.messageCode;
                one["messageType"] = m.messageType;
                one["playerID"] = m.playerID;
                one["playerName"] = sender == null ? string.Empty : sender.playerName;
                one["giftCode"] = m.giftCode;
                one["levelID"] = m.levelID;
                one["helpNum"] = m.helpNum;
                return one;
            });
            return data;
        }

        // messageState: the codes of the messages the player has seen, 4 bytes big-endian each, in base64.
        JsonData ReloadMessageState(Form f)
        {
            byte[] codes = Convert.FromBase64String(Get(f, "messageState"));
            for (int i = 0; i + 3 < codes.Length; i += 4)
            {
                int code = codes[i] << 24 | codes[i + 1] << 16 | codes[i + 2] << 8 | codes[i + 3];
                state.social.messages.FindAll(m => m.messageCode == code).ForEach(m => m.read = true);
            }
            return Ok(Obj());
        }

        Message Message(Form f, int type)
        {
            return state.social.messages.Find(m => m.messageCode == Int(f, "messageCode") && m.messageType == type);
        }

        // A friend's help request can be played while the day's helps last.
        JsonData InspectionHelpCode(Form f)
        {
            if (Message(f, 1) == null || state.social.helpFriendNum <= 0)
            {
                return Fail(0, Message(f, 1) == null ? "求助已失效" : "次数已用尽");
            }
            state.social.helpFriendNum--;
            return SocialCounts(Obj());
        }

        JsonData ReceiveGift(Form f)
        {
            Message gift = Message(f, 2);
            if (gift == null)
            {
                return Fail(0, "礼物已领取");
            }
            state.social.messages.Remove(gift);
            PropCount prop = new PropCount();
            prop.propID = gift.giftCode == 0 ? state.currencyProps.energy : gift.giftCode;
            prop.propNum = 1;
            state.Grant(prop.propID, prop.propNum);
            return Ok(PropJson(prop));
        }

        JsonData AnswerMessage(Form f, int type, Action<Message> answer)
        {
            Message message = Message(f, type);
            if (message == null)
            {
                return Fail(0, "消息已处理");
            }
            answer(message);
            return Ok(Obj());
        }

        void AcceptFriend(Message request, bool accept)
        {
            SocialPlayer sender = state.social.players.Find(p => p.playerID == request.playerID);
            if (accept && sender != null)
            {
                sender.friend = true;
            }
            state.social.messages.Remove(request);
        }

        // result 0: the level was played through for the friend (the request stays, helped once more); else it goes.
        void HelpResult(Message help, int result)
        {
            if (result == 0)
            {
                help.helpNum++;
            }
            else
            {
                state.social.messages.Remove(help);
            }
        }
    }
}
