/*
 * A plain record of one character the player owns, with no logic.
 */
namespace WelroTro.Data.PlayerData
{
    public class PlayerCharacterData
    {
        public int id;
        public int level;
        public int starLevel;
        public int avatarID;
        public bool isFighting;
    }
}
