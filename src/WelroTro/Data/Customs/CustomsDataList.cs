/*
 * Holds the level table and the level being played. The private constructor loads the file on
 * first use, and InitData keeps each row as its split fields. ReadLevelData finds a row by its
 * first column and builds a new LevelData from it through CreateLevelManagerData and
 * CreateLevelMoster. levelData and _levelType are public state, replaced on each successful read.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Level;

namespace WelroTro.Data.Customs
{
    /// <summary>
    /// Loads Level_Data.csv once; ReadLevelData builds the data of one level from its row.
    /// </summary>
    public class CustomsDataList
    {
        /// <summary>
        /// Every successful ReadLevelData sets NORMAL_LEVEL; this class never sets the other two
        /// kinds.
        /// </summary>
        public enum LEVEL_TYPE
        {
            NORMAL_LEVEL,
            HELP_LEVEL,
            REWARD_LEVEL
        }

        public LEVEL_TYPE _levelType;

        private string CSVName = "Level_Data.csv";

        /// <summary>
        /// One string[] per data row, split on ';', with the header and blank lines left out;
        /// column 0 is the level ID.
        /// </summary>
        private ArrayList levelRows;

        public LevelData levelData;

        /// <summary>
        /// The help request a help level was opened from, so the result can be reported on it.
        /// </summary>
        public WelroTro.HttpCommand.Data.HttpMessageData messageData;

        private CustomsDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static CustomsDataList _instance = null;

        public static CustomsDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CustomsDataList();
            }
            return _instance;
        }

        private void InitData(string data)
        {
            // Created before the empty check, so an empty file leaves an empty list and every
            // ReadLevelData call then only logs.
            levelRows = new ArrayList();

            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("CustomsDataList InitData : Data initialization failed!");
                return;
            }

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] elements = data.Split('\r');

            //第一行是注释，所以要从1开始
            for (int i = 1; i < elements.Length; i++)
            {
                if (elements[i].Equals(string.Empty))
                {
                    continue;
                }
                levelRows.Add(elements[i].Split(';'));
            }
        }

        /// <summary>
        /// Makes levelData the level with this ID, read fresh from its row so a restart starts
        /// from the table values, as a normal level (a help level sets its type after this). An
        /// unknown ID leaves levelData as it was.
        /// </summary>
        public void ReadLevelData(int levelID)
        {
            for (int i = 0; i < levelRows.Count; i++)
            {
                // Each row's first field is parsed as the scan reaches it; a first field that is
                // not an integer throws FormatException and ends the search.
                string[] contens = (string[])levelRows[i];
                if (int.Parse(contens[0]) != levelID)
                {
                    continue;
                }

                // levelData is assigned only after both builders finish, so a parse failure
                // anywhere in the row leaves the previous level in place.
                LevelData data = new LevelData();
                data.levelManager = CreateLevelManagerData(contens);
                // Column 37 holds the monster list, so each row needs at least 38 fields.
                data.levelMoster = CreateLevelMoster(contens[37]);
                levelData = data;
                _levelType = LEVEL_TYPE.NORMAL_LEVEL;
                return;
            }
            // _levelType also keeps its earlier value here.
            WelrotroLog.Debug("CustomsDataList ReadLevelData : no level " + levelID);
        }

        private LevelManagerData CreateLevelManagerData(string[] contens)
        {
            // Columns map in fixed order: 0 levelID, 1 levelName, 2 to 6 the colour targets in the
            // order blue, green, purple, red, yellow, 7 to 13 box, monster, bomb, diamond and the
            // three block targets, 14 levelCostEnergy, 15 levelMonster, 16 levelMoves, 17 width,
            // 18 height, 19 to 28 a min and max pair per colour, 29 firstblock_id, 30 initblock,
            // 31 to 34 scene names, 35 difficulty, 36 maxScore.
            LevelManagerData manager = new LevelManagerData();
            manager.levelID = int.Parse(contens[0]);
            manager.levelName = contens[1];
            manager.misBlue = int.Parse(contens[2]);
            manager.misGreen = int.Parse(contens[3]);
            manager.misPurple = int.Parse(contens[4]);
            manager.misRed = int.Parse(contens[5]);
            manager.misYellow = int.Parse(contens[6]);
            manager.misBox = int.Parse(contens[7]);
            manager.misMonster = int.Parse(contens[8]);
            manager.misBomb = int.Parse(contens[9]);
            manager.misDiamond = int.Parse(contens[10]);
            manager.misBlockGround = int.Parse(contens[11]);
            manager.misBlockDropObstacle = int.Parse(contens[12]);
            manager.misBlockKeyCage = int.Parse(contens[13]);
            manager.levelCostEnergy = int.Parse(contens[14]);
            manager.levelMonster = int.Parse(contens[15]);
            manager.levelMoves = int.Parse(contens[16]);
            manager.width = int.Parse(contens[17]);
            manager.height = int.Parse(contens[18]);
            manager.lack_BlueMin = int.Parse(contens[19]);
            manager.lack_Blue_Max = int.Parse(contens[20]);
            manager.lack_GreenMin = int.Parse(contens[21]);
            manager.lack_Green_Max = int.Parse(contens[22]);
            manager.lack_PurpleMin = int.Parse(contens[23]);
            manager.lack_Purple_Max = int.Parse(contens[24]);
            manager.lack_RedMin = int.Parse(contens[25]);
            manager.lack_Red_Max = int.Parse(contens[26]);
            manager.lack_YellowMin = int.Parse(contens[27]);
            manager.lack_Yellow_Max = int.Parse(contens[28]);
            manager.firstblock_id = int.Parse(contens[29]);
            manager.initblock = int.Parse(contens[30]);
            manager.map_sence_1 = contens[31];
            manager.map_sence_2 = contens[32];
            manager.map_sence_3 = contens[33];
            manager.map_sence_sky = contens[34];
            // Parsed with the invariant culture, so '.' is always the decimal point whatever the
            // device's language; the int columns use the current culture.
            manager.level_degree_of_difficulty = float.Parse(contens[35], System.Globalization.CultureInfo.InvariantCulture);
            manager.maxScore = int.Parse(contens[36]);
            return manager;
        }

        /// <summary>
        /// The monster column holds Monsters_Data IDs separated by '|'. Each monster is a copy, since
        /// a battle changes its data (a broken defence clears skillType).
        /// </summary>
        private IList<MosterData> CreateLevelMoster(string mosterIDs)
        {
            // An empty column gives null, not an empty list, so a level without monsters has
            // levelMoster set to null.
            if (mosterIDs.Equals(string.Empty))
            {
                return null;
            }
            List<MosterData> list = new List<MosterData>();
            // A column "3|3" yields two separate copies of monster 3, and damage to one touches
            // neither the other nor the table's row.
            string[] ids = mosterIDs.Split('|');
            for (int i = 0; i < ids.Length; i++)
            {
                // Each ID must parse and exist in the monster table, since row's fields are read
                // directly.
                MosterData row = MosterDataList.GetInstance().GetMosterForID(int.Parse(ids[i]));
                MosterData moster = new MosterData();
                moster.ID = row.ID;
                moster.HP = row.HP;
                moster.mosterIcon = row.mosterIcon;
                moster.skillType = row.skillType;
                moster.rewardGerms = row.rewardGerms;
                moster.rewardVirus = row.rewardVirus;
                moster.interval = row.interval;
                moster.skillNumber = row.skillNumber;
                moster.skillIconId = row.skillIconId;
                moster.baseScore = row.baseScore;
                list.Add(moster);
            }
            return list;
        }
    }
}
