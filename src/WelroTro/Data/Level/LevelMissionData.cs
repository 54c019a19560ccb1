/*
 * Holds a level's id, name, mission targets, energy cost and move limit, a subset of the fields in
 * LevelManagerData.
 */
using WelroTro.Data.Customs;

namespace WelroTro.Data.Level
{
    public class LevelMissionData
    {
        public int levelID;
        public string levelName;
        public int misBlue;
        public int misGreen;
        public int misPurple;
        public int misRed;
        public int misYellow;
        public int misBox;
        public int misMonster;
        public int misDiamond;
        public int levelCostEnergy;
        public int levelMoves;
    }
}
