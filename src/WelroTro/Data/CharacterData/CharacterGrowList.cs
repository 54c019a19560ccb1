/*
 * Loads the character grow table once, on the first access to instance, and groups its rows by
 * character id into CharacterGrowData, creating a group the first time an id appears. Each line
 * needs exactly seven ';' fields: id, star, required player level, '|'-separated goods types,
 * matching '|'-separated counts, per-level attack gain and avatar id.
 * getOneByCharacterIdAndStarLevel is the public lookup and returns null when either the character
 * or the star is absent.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    public class CharacterGrowList {
        private static CharacterGrowList _instance;
        public static CharacterGrowList instance {
            get {
                if (_instance == null) {
                    _instance = new CharacterGrowList();
                }
                return _instance;
            }
        }

        private List<CharacterGrowData> list = new List<CharacterGrowData>();

        private CharacterGrowList() {
            init();
        }

        private void init() {
            string csvText = WelrotroCSVFile.GetInstance().LoadFile("Character_Grow_Data.csv");
            if (csvText == null || csvText.Equals(string.Empty)) {
                WelrotroLog.warn("Character Grow Data File Has Not Found!");
                return;
            }

            csvText = csvText.Replace("\r\n", "\r");
            csvText = csvText.Replace("\n", "\r");

            string[] dataLines = csvText.Split('\r');
            for (int loop = 1; loop < dataLines.Length; loop++) {
                string dataLineText = dataLines[loop];
                string[] strs = dataLineText.Split(';');
                // Empty lines and lines with the wrong field count are logged and skipped before
                // any parsing.
                if (dataLineText.Equals(string.Empty) || strs.Length != 7) {
                    WelrotroLog.error("Character Grow Data One Line Has Error! The Line Is \"" + dataLineText + "\"");
                    continue;
                }
                int index = 0;
                int id = int.Parse(strs[index++]);
                // A character's rows need not be adjacent in the file, because the group is looked
                // up or created for each line.
                CharacterGrowData growData = getDataByCharacterId(id);
                if (growData == null) {
                    growData = new CharacterGrowData(id);
                    list.Add(growData);
                }
                int starLevel = int.Parse(strs[index++]);
                int needPlayerLevel = int.Parse(strs[index++]);
                // For example, "101|102" with "5|10" yields two entries: type 101 with count 5,
                // and type 102 with count 10.
                string[] goodsStrs = strs[index++].Split('|');
                string[] goodsParamStrs = strs[index++].Split('|');
                
                int basicAttackAddPerLevel = int.Parse(strs[index++]);
                int avatarId = int.Parse(strs[index++]);
                
                CharacterGrowDataByLevel growDataByLevel = new CharacterGrowDataByLevel(starLevel, needPlayerLevel, createGoodsList(goodsStrs, goodsParamStrs,3), basicAttackAddPerLevel,avatarId);
                growData.addGrowDataByLevel(growDataByLevel);
            }
        }

        /// <summary>
        /// Pairs goods[i] with goodsParam[i], so goodsParam needs at least as many entries as goods
        /// or indexing throws; extra counts are ignored. Every entry gets costType 3, while the two
        /// level tables use 1 and 2.
        /// </summary>
        private IList<CharacterLevelOrGrowDataGoods> createGoodsList(string[] goods, string[] goodsParam,int type) {
            IList<CharacterLevelOrGrowDataGoods> list = new List<CharacterLevelOrGrowDataGoods>();

            for (int loop = 0; loop < goods.Length; loop++) {
                CharacterLevelOrGrowDataGoods itemGoods = new CharacterLevelOrGrowDataGoods(int.Parse(goods[loop]), int.Parse(goodsParam[loop]), type);
                list.Add(itemGoods);
            }
            return list;
        }

        public CharacterGrowDataByLevel getOneByCharacterIdAndStarLevel(int characterId, int starLevel) {
            CharacterGrowData growData = getDataByCharacterId(characterId);
            if (growData == null) {
                return null;
            }
            return growData.getOneByStarLevel(starLevel);
        }
        
        private CharacterGrowData getDataByCharacterId(int characterId){
            for (int i = 0; i < list.Count; i++) {
                CharacterGrowData growData = list[i];
                if (growData.id == characterId) {
                    return growData;
                }
            }
            return null;
        }
    }
}
