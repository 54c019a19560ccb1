/*
 * Loads the first character level table once, on the first access to instance, and finds rows by
 * level. Each line needs exactly four ';' fields: id, level, '|'-separated goods types and
 * '|'-separated counts. Lines of the wrong size, or whose two lists differ in length, are logged
 * and skipped. Every entry is built with type 1, which sets it apart from CharacterLevelList1's
 * type 2, and CharacterAllData uses this table when levelDataListId is 1.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    public class CharacterLevelList {
        private static CharacterLevelList _instance;
        public static CharacterLevelList instance {
            get {
                if (_instance == null) {
                    _instance = new CharacterLevelList();
                }
                return _instance;
            }
        }

        private IList<CharacterLevelData> list = new List<CharacterLevelData>();

        private CharacterLevelList() {
            init();
        }

        private void init() {
            string csvText = WelrotroCSVFile.GetInstance().LoadFile("Character_Level_Data.csv");
            if (csvText == null || csvText.Equals(string.Empty)) {
                WelrotroLog.warn("Character Level Data File Has Not Found!");
                return;
            }

            // Turns CRLF and LF endings into CR before splitting lines.
            csvText = csvText.Replace("\r\n", "\r");
            csvText = csvText.Replace("\n", "\r");

            string[] dataLines = csvText.Split('\r');
            for (int loop = 1; loop < dataLines.Length; loop++) {
                string dataLineText = dataLines[loop];
                string[] strs = dataLineText.Split(';');
                if (dataLineText.Equals(string.Empty) || strs.Length != 4) {
                    WelrotroLog.error("Character Level Data One Line Has Error! The Line Is \"" + dataLineText + "\"");
                    continue;
                }
                int id = int.Parse(strs[0]);
                int level = int.Parse(strs[1]);
                string[] goodsStrs = strs[2].Split('|');
                string[] goodsParamStrs = strs[3].Split('|');
                // Checked before building, so CharacterLevelData can pair the entries by index;
                // for example, "1|2" with "10" is skipped here.
                if (goodsStrs.Length != goodsParamStrs.Length) {
                    WelrotroLog.error("Character Level Data One Line Has Error! The Line Is \"" + dataLineText + "\"");
                    continue;
                }

                CharacterLevelData characterLevelData = new CharacterLevelData(id, level, goodsStrs, goodsParamStrs,1);
                list.Add(characterLevelData);
            }
        }

        /// <summary>
        /// Matches on level only, ignoring id, and returns the first such row. Passing false
        /// suppresses the not-found error log.
        /// </summary>
        public CharacterLevelData getOneByLevel(int level, bool isPrintNotFound = true) {
            for (int i = 0; i < list.Count; i++) {
                CharacterLevelData oneData = list[i];
                if (oneData.level == level) {
                    return oneData;
                }
            }
            if (isPrintNotFound) {
                WelrotroLog.error("Charater Level Data Has Not Found! Level Is " + level);
            }
            return null;
        }
    }
}
