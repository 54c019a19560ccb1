/*
 * Loads the character basic table once, on the first access to instance, and answers lookups by
 * character id and by block color. init skips the header line and skips lines that are empty or do
 * not have exactly 34 ';' fields. It also drops rows whose isRoleShow is 0, so hidden characters
 * are absent from every lookup here. The two skill lookups map a star level of 0 to 4 to the
 * matching skill id or skill block count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelroTro.Data.CharacterData {
    public class CharacterBasicList {
        private static CharacterBasicList _instance;
        public static CharacterBasicList instance {
            get {
                if (_instance == null) {
                    _instance = new CharacterBasicList();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Holds visible rows only, in file order.
        /// </summary>
        private List<CharacterBasicData> list = new List<CharacterBasicData>();

        private CharacterBasicList() {
            init();
        }

        private void init() {
            string csvText = WelrotroCSVFile.GetInstance().LoadFile("Character_Basic_Data.csv");
            if (csvText == null || csvText.Equals(string.Empty)) {
                WelrotroLog.warn("Character Basic Data File Has Not Found!");
                return;
            }

            // Turns CRLF and LF endings into CR, so a single Split handles either kind of file.
            csvText = csvText.Replace("\r\n", "\r");
            csvText = csvText.Replace("\n", "\r");

            string[] dataLines = csvText.Split('\r');
            for (int loop = 1; loop < dataLines.Length; loop++) {
                string dataLineText = dataLines[loop];
                string[] strs = dataLineText.Split(';');
                // The empty check and the field count run before any parsing, so malformed lines
                // are logged and skipped. A bad number inside a 34-field line still throws in the
                // CharacterBasicData constructor.
                if (dataLineText.Equals(string.Empty) || strs.Length != 34) {
                    WelrotroLog.warn("Character Basic Data One Line Has Error! The Line Is \"" + dataLineText + "\"");
                    Debug.LogError("xxxxxxxxxxxxxxxxxxxxxxxxx" + dataLineText);
                    continue;
                }
                CharacterBasicData basicData = new CharacterBasicData(strs);
                if (basicData.isRoleShow == 0) continue;
                list.Add(basicData);
            }

        }

        /// <summary>
        /// Returns the first row with the id, or null. CharacterAllData uses the result without a
        /// null check.
        /// </summary>
        public CharacterBasicData getOneById(int id) {
            for (int i = 0; i < list.Count; i++) {
                CharacterBasicData characterData = list[i];
                if (characterData.id == id) {
                    return characterData;
                }
            }
            return null;
        }
        /// <summary>
        /// Star 0, and any star outside 1 to 4, gives the basic skillType; stars 1 to 4 give that
        /// star's skill id. The scan does not stop at a match, so with duplicate ids the last row
        /// wins, and an unknown id gives 0.
        /// </summary>
        public int getSkillIDById(int id,int star) {
            int skillType = 0;
            for (int i = 0; i < list.Count; i++) {
                CharacterBasicData characterData = list[i];
                if (characterData.id == id) {
                    switch (star)
                    {
                        case 0:
                            skillType = characterData.skillType;
                            break;
                        case 1:
                            skillType = characterData.oneStarSkillID;
                            break;
                        case 2:
                            skillType = characterData.twoStarSkillID;
                            break;
                        case 3:
                            skillType = characterData.threeStarSkillID;
                            break;
                        case 4:
                            skillType = characterData.fourStarSkillID;
                            break;
                        default:
                            skillType = characterData.skillType;
                            break;
                    }
                }
            }
            return skillType;
        }
        /// <summary>
        /// Same mapping for skill block counts: for example, star 2 returns twoStarShowNeed, and
        /// star 0 or an unlisted star returns createSkillBlockNum. An unknown id gives 0.
        /// </summary>
        public int getSkillShowNumById(int id,int star)
        {
            int showNum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                CharacterBasicData characterData = list[i];
                if (characterData.id == id)
                {
                    switch (star)
                    {
                        case 0:
                            showNum = characterData.createSkillBlockNum;
                            break;
                        case 1:
                            showNum = characterData.oneStarShowNeed;
                            break;
                        case 2:
                            showNum = characterData.twoStarShowNeed;
                            break;
                        case 3:
                            showNum = characterData.threeStarShowNeed;
                            break;
                        case 4:
                            showNum = characterData.fourStarShowNeed;
                            break;
                        default:
                            showNum = characterData.createSkillBlockNum;
                            break;
                    }
                }
            }
            return showNum;
        }

        /// <summary>
        /// Builds a new list on each call, so callers can change it without touching the table.
        /// </summary>
        public List<CharacterBasicData> getListByColor(BlockColorType.BLOCK_COLOR color) {
            List<CharacterBasicData> newList = new List<CharacterBasicData>();
            for (int i = 0; i < list.Count; i++) {
                CharacterBasicData characterData = list[i];
                if (characterData.color == color) {
                    newList.Add(characterData);
                }
            }
            return newList;
        }
    }
}
