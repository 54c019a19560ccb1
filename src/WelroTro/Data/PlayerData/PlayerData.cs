/*
 * Keeps the player's currencies, energy, social counters and settings in public fields and
 * persists them through WelrotroSave by reflection. Any public field of a supported type is saved,
 * loaded and cleared with no further code. saveData stages every value and writes storage only
 * when asked. LoadData overwrites only fields whose key exists. Fields of other types, such as the
 * JSON and list fields, are never persisted, and maxLevel is a property, so the reflection over
 * fields skips it.
 */
using System;
using System.Reflection;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// The player's own values. saveData writes every public int, long, float, bool, string and
    /// DateTime field under "PLAYER_DATA_" + field name; LoadData reads them back.
    /// </summary>
    public class PlayerData
    {
        private const string SAVE_KEY = "PLAYER_DATA_";

        public long playerID;
        public int loginType;
        public string channel = string.Empty;
        public string channelSUID = string.Empty;
        /// <summary>
        /// The sign-in channel of this build: the Weibo game channel.
        /// </summary>
        public int channelID = LinesDefine.WeiBoChannelId;

        public int playerRemainEnergy;
        public int playerMaxEnergy;
        public int playerUsedEnergy;
        public int playerGolds;
        public int playerDiamonds;
        public int playerGerms;
        public int playerVirus;
        public DateTime energyLastGiveTime = DateTime.Now;
        public int flashRefillTimer;

        public int ShakeTreeNumber;
        public int sweepstakeGiveTime;
        public int ShakeTreeFreeNumber;
        public int ShakeTreeFreeNumberMax;
        public int ShakeTreeNeedDimond;
        public int LuckyFreeGiveTime;
        public int loginDayNum;
        public int fiveStarRewardStatus;
        public int playerNotifiy;
        public int playerLightProtect;
        public string channeName = string.Empty;
        public string channelHead = string.Empty;
        /// <summary>
        /// The newest level the player has reached (the level records' max open level).
        /// </summary>
        public int maxLevel
        {
            get { return LevelRecordDataList.GetInstance().GetMaxOpenLevel(); }
        }
        public float playerMusicValue;
        public float playerSoundValue;
        /// <summary>
        /// -1 marks a count as unknown; LinesGameHttp.ReadCounts writes -1 whenever a request
        /// fails.
        /// </summary>
        public int seekHelpFriendNum = -1;
        public int requestFriendNum = -1;
        public int helpFriendNum = -1;

        public int doubleEneryLeftTime;
        public int allEneryLeftCount;
        public int infiniteEneryLeftTime;
        public string doubleEneryTime = string.Empty;
        public string infiniteEneryTime = string.Empty;

        public bool isShowWeixinShare;
        public bool isOpenWeixinShare;
        public bool isShowReward;

        public int fiveStepNum;
        public int FirstTime;
        public int allLevelNum;
        public LitJson.JsonData getShareWeiBoMessageReward0;
        public LitJson.JsonData getShareWeiBoMessageReward1;
        public JSONObject myLevelRankeObject;
        public System.Collections.Generic.List<JSONObject> levelRankList;
        public bool playerMusic = true;
        public bool playerSound = true;

        public bool CheckPlayerDiamonds(float price)
        {
            // The int balance is compared as a float, so a price of 10.5 needs a balance of 11.
            return playerDiamonds >= price;
        }

        public bool CheckPlayerGolds(float price)
        {
            return playerGolds >= price;
        }

        public void addPlayerGolds(float golds)
        {
            // The cast truncates toward zero: 2.9 adds 2, and a spend of -2.9 removes only 2.
            playerGolds += (int)golds;
        }

        public void addPlayerDiamonds(float diamonds)
        {
            playerDiamonds += (int)diamonds;
        }

        public void addPlayerGerms(int germs)
        {
            playerGerms += germs;
        }

        public void addPlayerVirus(int virus)
        {
            playerVirus += virus;
        }

        /// <summary>
        /// Adds (or with a negative value spends) energy; limitMax keeps the result at most
        /// playerMaxEnergy, and a spend adds to playerUsedEnergy, which the next sync reports.
        /// </summary>
        public void addPlayerRemainEnergy(int energy, bool limitMax, int useCount)
        {
            playerRemainEnergy += energy;
            if (limitMax && playerRemainEnergy > playerMaxEnergy)
            {
                playerRemainEnergy = playerMaxEnergy;
            }
            if (energy < 0)
            {
                // Subtracting a negative adds its size: spending 5 with 3 already used makes
                // playerUsedEnergy 8.
                playerUsedEnergy -= energy;
            }
        }

        public void saveData(bool immediateSave)
        {
            // Only public instance fields are visited. The type test is on the current value, so a
            // null string is skipped and its earlier saved value stays in storage.
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(this);
                if (value is int)
                {
                    WelrotroSave.SetInt(SAVE_KEY + field.Name, (int)value, false);
                }
                else if (value is float)
                {
                    WelrotroSave.SetFloat(SAVE_KEY + field.Name, (float)value, false);
                }
                else if (value is bool)
                {
                    // A bool is stored as 1 or 0, and LoadData treats only 1 as true.
                    WelrotroSave.SetInt(SAVE_KEY + field.Name, (bool)value ? 1 : 0, false);
                }
                else if (value is long || value is string)
                {
                    // A long goes in as text so that its full 64-bit value survives; LoadData
                    // parses it back with long.Parse.
                    WelrotroSave.SetString(SAVE_KEY + field.Name, value.ToString(), false);
                }
                else if (value is DateTime)
                {
                    // A DateTime is stored as its tick count in text. Its DateTimeKind is not
                    // kept, so a loaded value comes back as Unspecified.
                    WelrotroSave.SetString(SAVE_KEY + field.Name, ((DateTime)value).Ticks.ToString(), false);
                }
            }
            // With immediateSave false, the final WelrotroSave.Save call is skipped and the write
            // is left to a later save.
            if (immediateSave)
            {
                WelrotroSave.Save();
            }
        }

        public void LoadData()
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string key = SAVE_KEY + field.Name;
                // Missing keys are skipped, so on a first run the fields keep their initialisers,
                // such as -1 for the friend counts and true for music and sound.
                if (!WelrotroSave.HasKey(key))
                {
                    continue;
                }
                // Here the test is on the declared field type, not on the runtime value as in
                // saveData.
                if (field.FieldType == typeof(int))
                {
                    field.SetValue(this, WelrotroSave.GetInt(key));
                }
                else if (field.FieldType == typeof(float))
                {
                    field.SetValue(this, WelrotroSave.GetFloat(key));
                }
                else if (field.FieldType == typeof(bool))
                {
                    field.SetValue(this, WelrotroSave.GetInt(key) == 1);
                }
                else if (field.FieldType == typeof(long))
                {
                    field.SetValue(this, long.Parse(WelrotroSave.GetString(key)));
                }
                else if (field.FieldType == typeof(string))
                {
                    field.SetValue(this, WelrotroSave.GetString(key));
                }
                else if (field.FieldType == typeof(DateTime))
                {
                    field.SetValue(this, new DateTime(long.Parse(WelrotroSave.GetString(key))));
                }
            }
        }

        /// <summary>
        /// Deletes the saved values and puts every field back to its starting value, keeping this
        /// object so references held by callers stay valid.
        /// </summary>
        public void ClearData()
        {
            // A fresh instance supplies the starting values, including the channelID initialiser
            // and an energyLastGiveTime of now.
            PlayerData empty = new PlayerData();
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Keys are deleted for every public field, persisted or not, and storage is saved
                // at once.
                WelrotroSave.DeleteKey(SAVE_KEY + field.Name);
                field.SetValue(this, field.GetValue(empty));
            }
            WelrotroSave.Save();
        }
    }
}
