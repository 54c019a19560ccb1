/*
 * Holds one grow row of a character: its star, the player level it requires, its goods entries,
 * its per-level attack gain and its avatar id. CharacterAllData reads the gain and avatar from the
 * rows for the current and previous stars.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    public class CharacterGrowDataByLevel {
        public int starLevel;
        public int needPlayerLevel;
        public IList<CharacterLevelOrGrowDataGoods> goodsList;
        public int basicAttackAddPerLevel;
        public int avatarId; //形象id.

        public CharacterGrowDataByLevel(int starLevel_, int needPlayerLevel_, IList<CharacterLevelOrGrowDataGoods> goodsList_, int basicAttackAddPerLevel_, int avatarId_) {
            starLevel = starLevel_;
            needPlayerLevel = needPlayerLevel_;
            goodsList = goodsList_;
            basicAttackAddPerLevel = basicAttackAddPerLevel_;
            avatarId = avatarId_;
        }
    }
}
