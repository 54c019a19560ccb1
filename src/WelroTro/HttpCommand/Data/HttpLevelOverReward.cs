namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// What a won level adds to the player, sent to the server when the level ends.
    /// </summary>
    public class HttpLevelOverReward
    {
        public int addDiamonds;
        public int addGerms;
        public int addKeyNum;
        public int addVirus;
        public int allLevelNum;
        public int maxLevel;
        public int playerRemainEnergy;
        public int buffID;
    }
}
