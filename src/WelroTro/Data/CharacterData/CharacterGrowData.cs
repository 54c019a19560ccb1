/*
 * Groups all grow rows of one character id. CharacterGrowList appends the rows in file order, and
 * getOneByStarLevel returns the first row with the given star, or null.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    public class CharacterGrowData {
        public int id;
        /// <summary>
        /// Rows with a repeated star are kept but never returned.
        /// </summary>
        private List<CharacterGrowDataByLevel> list = new List<CharacterGrowDataByLevel>();

        public CharacterGrowData(int id_) {
            id = id_;
        }

        public void addGrowDataByLevel(CharacterGrowDataByLevel growDataByLevel) {
            list.Add(growDataByLevel);
        }

        public CharacterGrowDataByLevel getOneByStarLevel(int starLevel) {
            for (int i = 0; i < list.Count; i++) {
                CharacterGrowDataByLevel growDataByLevel = list[i];
                if (growDataByLevel.starLevel == starLevel) {
                    return growDataByLevel;
                }
            }
            return null;
        }
    }
}
