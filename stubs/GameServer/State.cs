// Game-server stand-in: the one player's stored state, loaded from the seed file or the saved state, and the rules that change it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;

namespace GameServer
{
    public class Config
    {
        public string clientVersion = "A";
        public string minVersion = "1.0.0";
        public string forceUpdateUrl = string.Empty;
        public string updateUrl = string.Empty;
        public int payType;
        public int energyRefillSeconds = 300;
        public long newPlayerID = 10001;
        public int copyResetPropID = 20;
        public int shareGold = 500;
    }

    // Prop ids that stand for currencies and energy rather than items.
    public class CurrencyProps
    {
        public int gold = 11;
        public int diamonds = 12;
        public int germs = 13;
        public int virus = 14;
        public int energy = 16;
    }

    public class Player
    {
        public long playerID;
        public string equipmentID = string.Empty;
        public string suid = string.Empty;
        public string channel = string.Empty;
        public string name = string.Empty;
        public string avatar = string.Empty;
        public int energy;
        public int maxEnergy;
        public string refillTime = string.Empty;
        public int golds;
        public int diamonds;
        public int germs;
        public int mould;
        public int loginDayNum;
        public string lastLoginDate = string.Empty;
        public int vip;
        public int vipAmount;
        public List<int> vipStatus = new List<int>();
        public int fiveStar;
        public int allLevelNum;
        public int luckDrawNum;
        public int luckDrawFreeTime;
        public int luckyFreeTime;
        public List<string> monthCard = new List<string>();
        public int energyMarkNum;
        public string hourEnergy = string.Empty;
        public string dayEnergy = string.Empty;
        public int friendStatus = 1;
        public int luckDrawFreeUsed;
        public string prizeMobile = string.Empty;
    }

    public class PropCount
    {
        public int propID;
        public int propNum;
    }

    public class LevelRecord
    {
        public int levelID;
        public int levelScore;
        public int levelStar;
    }

    public class CopyLevel
    {
        public int levelID;
        public string reward = "-1";
    }

    public class Role
    {
        public int roleID;
        public int roleLevel = 1;
        public int roleStar;
        public int fightStatus;
    }

    public class GuideStep
    {
        public int guideType;
        public int step;
    }

    public class Mail
    {
        public int id;
        public string senderID = string.Empty;
        public string mailTitle = string.Empty;
        public string mailContent = string.Empty;
        public string createTime = string.Empty;
        public int mailStatus = 1;
        public List<PropCount> attachment = new List<PropCount>();
    }

    public class Friend
    {
        public long suid;
        public string name = string.Empty;
        public string avatar = string.Empty;
        public int level;
        public int score;
        public int star;
        // The levels played, for the level ranks.
        public List<LevelRecord> levels = new List<LevelRecord>();
    }

    public class FriendMail
    {
        public int id;
        public long senderSuid;
        public int friendType;
        public string mailContent = string.Empty;
    }

    public class FriendMark
    {
        public long accepterSuid;
        public int type;
        public string date = string.Empty;
    }

    // A redeem code and what it gives; used once.
    public class RedeemCode
    {
        public string code = string.Empty;
        public List<PropCount> reward = new List<PropCount>();
        public int used;
    }

    public class Goods
    {
        public int id;
        public int Type;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public int Diamond;
        public int Gold;
        public int Money;
        public string AppleID = string.Empty;
        public string IconFileName = string.Empty;
        public string PropID = string.Empty;
        public string PropCount = string.Empty;
        public int Purchase = -1;
        public int IsShow = 1;
        public int Discount;
        public int DiscountPrice;
        public int NextShopID;
        public int Sort;
        public int GiveDiamonds;
        public int status;
        public int bought;
    }

    public class Activity
    {
        public int id;
        public int Type;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public string FunButtonText = string.Empty;
        public string OpenURL = string.Empty;
        public string IconFileName = string.Empty;
        public int status;
    }

    // kind: "login", "playLevel", "winLevel", "useProp" count those events; "all" counts the other finished tasks.
    public class DailyTask
    {
        public int taskID;
        public string kind = string.Empty;
        public int target = 1;
        public int taskNum;
        public int rewardStatus = 1;
        public int propID;
        public int propNum;
    }

    public class SignReward
    {
        public int signNum;
        public int propID;
        public int propNum;
        public int status = 1;
    }

    public class Sign
    {
        public int signDayNum;
        public List<SignReward> rewards = new List<SignReward>();
    }

    public class LoginReward
    {
        public int id;
        public List<PropCount> reward = new List<PropCount>();
        public int status = 1;
    }

    public class CopyReward
    {
        public PropCount reward5 = new PropCount();
        public PropCount reward10 = new PropCount();
    }

    // The lucky draw: free draws a day, the diamonds of a paid one, the gold won times the multiple that comes round.
    public class LuckDraw
    {
        public int free = 5;
        public int cost = 10;
        public int gold = 100;
        public List<int> multiples = new List<int>();
        public int draws;
    }

    // The older social server ("LinesGame/..."): players known by game ID (friends, players this one invited), the
    // inbox and the day's remaining help requests, gift requests and helps (daily each).
    public class Social
    {
        public int daily = 3;
        public int seekHelpFriendNum;
        public int requestFriendNum;
        public int helpFriendNum;
        public long inviterID;
        public List<SocialPlayer> players = new List<SocialPlayer>();
        public List<Message> messages = new List<Message>();
    }

    public class SocialPlayer
    {
        public long playerID;
        public string playerName = string.Empty;
        public int playerLevel;
        public int petNum;
        public bool friend;
        public bool invited;
        public List<LevelRecord> levels = new List<LevelRecord>();
    }

    // messageType 0: a friend asks for a gift; 1: a friend asks for help on levelID; 2: a friend's gift (giftCode 0 is
    // one energy, else one of that item); 3: a friend request.
    public class Message
    {
        public int messageCode;
        public int messageType;
        public long playerID;
        public int giftCode;
        public int levelID;
        public int helpNum;
        public bool read;
    }

    public class State
    {
        const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public Config config = new Config();
        public CurrencyProps currencyProps = new CurrencyProps();
        public Player player = new Player();
        public List<PropCount> props = new List<PropCount>();
        public List<LevelRecord> levels = new List<LevelRecord>();
        public List<CopyLevel> copyLevels = new List<CopyLevel>();
        public List<int> sharedToday = new List<int>();
        public int posts;
        public List<int> starBoxes = new List<int>();
        public List<Role> roles = new List<Role>();
        public List<GuideStep> guide = new List<GuideStep>();
        public List<Mail> mails = new List<Mail>();
        public List<Friend> friends = new List<Friend>();
        public List<FriendMail> friendMails = new List<FriendMail>();
        public List<FriendMark> friendMarks = new List<FriendMark>();
        public List<Goods> goods = new List<Goods>();
        public List<Activity> activities = new List<Activity>();
        public List<DailyTask> tasks = new List<DailyTask>();
        public Sign sign = new Sign();
        public List<LoginReward> loginRewards = new List<LoginReward>();
        public CopyReward copyReward = new CopyReward();
        public List<RedeemCode> redeemCodes = new List<RedeemCode>();
        public List<PropCount> cardReward = new List<PropCount>();
        public LuckDraw luckDraw = new LuckDraw();
        public List<string> smsPays = new List<string>();
        public Social social = new Social();
        public Dictionary<string, int> flags = new Dictionary<string, int>();

        public static State Load(string path)
        {
            return JsonMapper.ToObject<State>(File.ReadAllText(path));
        }

        public void Save(string path)
        {
            JsonWriter writer = new JsonWriter();
            writer.PrettyPrint = true;
            JsonMapper.ToJson(this, writer);
            File.WriteAllText(path, writer.ToString());
        }

        public static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public int Flag(string name)
        {
            int value;
            return flags.TryGetValue(name, out value) ? value : 0;
        }

        public int PropNum(int propID)
        {
            PropCount prop = props.Find(p => p.propID == propID);
            return prop == null ? 0 : prop.propNum;
        }

        // Adds an item, a currency or energy; a negative num takes it away (never below 0).
        public void Grant(int propID, int num)
        {
            if (propID == currencyProps.gold)
            {
                player.golds = Math.Max(0, player.golds + num);
            }
            else if (propID == currencyProps.diamonds)
            {
                player.diamonds = Math.Max(0, player.diamonds + num);
            }
            else if (propID == currencyProps.germs)
            {
                player.germs = Math.Max(0, player.germs + num);
            }
            else if (propID == currencyProps.virus)
            {
                player.mould = Math.Max(0, player.mould + num);
            }
            else if (propID == currencyProps.energy)
            {
                RefillEnergy();
                SetEnergy(player.energy + num);
            }
            else
            {
                PropCount prop = props.Find(p => p.propID == propID);
                if (prop == null)
                {
                    prop = new PropCount();
                    prop.propID = propID;
                    props.Add(prop);
                }
                prop.propNum = Math.Max(0, prop.propNum + num);
            }
        }

        // Energy comes back one point every energyRefillSeconds up to maxEnergy; refillTime is when the last point came.
        public void RefillEnergy()
        {
            DateTime now = DateTime.Now;
            if (player.energy >= player.maxEnergy || player.refillTime == string.Empty)
            {
                player.refillTime = now.ToString(TimeFormat);
                return;
            }
            DateTime last = DateTime.ParseExact(player.refillTime, TimeFormat, CultureInfo.InvariantCulture);
            int points = (int)((now - last).TotalSeconds / config.energyRefillSeconds);
            if (points <= 0)
            {
                return;
            }
            player.energy = Math.Min(player.maxEnergy, player.energy + points);
            last = last.AddSeconds((double)points * config.energyRefillSeconds);
            player.refillTime = (player.energy >= player.maxEnergy ? now : last).ToString(TimeFormat);
        }

        public void SetEnergy(int energy)
        {
            if (player.energy >= player.maxEnergy && energy < player.maxEnergy)
            {
                player.refillTime = DateTime.Now.ToString(TimeFormat);
            }
            player.energy = Math.Max(0, energy);
        }

        // Seconds until an "yyyy-MM-dd HH:mm:ss" end time, 0 when it is empty or past.
        public static int SecondsLeft(string end)
        {
            if (end == string.Empty)
            {
                return 0;
            }
            double left = (DateTime.ParseExact(end, TimeFormat, CultureInfo.InvariantCulture) - DateTime.Now).TotalSeconds;
            return left > 0 ? (int)left : 0;
        }

        public static int SecondsToMidnight()
        {
            return (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
        }

        // The first login of a day: one more login day and sign day, daily tasks and sends start again, copy levels reset.
        public void StartDay()
        {
            player.lastLoginDate = Today();
            player.loginDayNum++;
            player.luckDrawFreeUsed = 0;
            sign.signDayNum = Math.Min(sign.signDayNum + 1, sign.rewards.Count);
            foreach (DailyTask task in tasks)
            {
                task.taskNum = 0;
                task.rewardStatus = 1;
            }
            CountTask("login", 1);
            friendMarks.RemoveAll(m => m.date != player.lastLoginDate);
            social.seekHelpFriendNum = social.requestFriendNum = social.helpFriendNum = social.daily;
            copyLevels.Clear();
            sharedToday.Clear();
        }

        public void CountTask(string kind, int num)
        {
            foreach (DailyTask task in tasks)
            {
                if (task.kind == kind)
                {
                    task.taskNum = Math.Min(task.target, task.taskNum + num);
                }
            }
            foreach (DailyTask task in tasks)
            {
                if (task.kind == "all")
                {
                    task.taskNum = Math.Min(task.target, tasks.FindAll(t => t.kind != "all" && TaskDone(t)).Count);
                }
            }
        }

        public static bool TaskDone(DailyTask task)
        {
            return task.taskNum >= task.target;
        }

        public bool SignClaimable()
        {
            return sign.rewards.Exists(r => r.status == 1 && r.signNum <= sign.signDayNum);
        }

        public bool LoginRewardClaimable()
        {
            return loginRewards.Exists(r => r.status == 1 && r.id <= player.loginDayNum);
        }

        public bool TaskClaimable()
        {
            return tasks.Exists(t => TaskDone(t) && t.rewardStatus == 1);
        }
    }
}
