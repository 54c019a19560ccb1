/*
 * Holds the settings of one level: mission targets per block color and per obstacle kind, energy
 * cost, monster, move limit, board width and height, the lack_ min and max pairs per color,
 * initial block settings, scene names, difficulty and max score. It also carries two untyped
 * ArrayLists, for grass ids and cage HPs. The class only stores values and has no logic beyond the
 * levelID property.
 */
using System.Collections;

namespace WelroTro.Data.Level
{
    public class LevelManagerData
    {
        public ArrayList grassIDs = new ArrayList();
        public int _levelID;
        /// <summary>
        /// Both the property and _levelID are public, and the property only reads and writes
        /// _levelID, so a write through either one is seen through both.
        /// </summary>
        public int levelID
        {
            get
            {
                return _levelID;
            }
            set
            {
                _levelID = value;
            }
        }
        public string levelName;
        public int misBlue;
        public int misGreen;
        public int misPurple;
        public int misRed;
        public int misYellow;
        public int misBox;
        public int misMonster;
        public int misBomb;
        public int misDiamond;
        public int misBlockGround;
        public int misBlockDropObstacle;
        public int misBlockKeyCage;
        public int levelCostEnergy;
        public int levelMonster;
        public int levelMoves;
        public int width;
        public int height;
        public int lack_BlueMin;
        public int lack_Blue_Max;
        public int lack_GreenMin;
        public int lack_Green_Max;
        public int lack_PurpleMin;
        public int lack_Purple_Max;
        public int lack_RedMin;
        public int lack_Red_Max;
        public int lack_YellowMin;
        public int lack_Yellow_Max;
        public int firstblock_id;
        public int initblock;
        public string map_sence_1;
        public string map_sence_2;
        public string map_sence_3;
        public string map_sence_sky;

        public float level_degree_of_difficulty;
        public int maxScore;

        public ArrayList cageHPs = new ArrayList();
    }
}
