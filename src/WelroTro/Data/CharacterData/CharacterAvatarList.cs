/*
 * Loads the avatar table once, on the first GetInstance call, and finds avatar rows by Id. Each
 * row is split on ';' into id, prefab name, camp, idle, skill and grow action numbers, and display
 * name. Lookups scan the list in file order.
 */
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData {
    
    public class CharacterAvatarList {
        private string csvName = "Character_Avatar_Data.csv";
        public IList<CharacterAvatarData> list = new List<CharacterAvatarData>();

        /// <summary>
        /// Private, so the file is read only through GetInstance, and only the first time.
        /// </summary>
        private CharacterAvatarList() {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
        }

        private static CharacterAvatarList _instance = null;
        public static CharacterAvatarList GetInstance() {
            if (_instance == null) {
                _instance = new CharacterAvatarList();
            }
            return _instance;
        }

        private void InitData(string text) {
            // A missing or empty file leaves the list empty, so every later lookup logs and
            // returns null.
            if (text == null || text.Equals(string.Empty)) {
                WelrotroLog.Debug("CharacterAvatarList 数据初始化失败");
                return;
            }

            // Turns CRLF and LF line endings into CR, so a single Split works whichever endings
            // the file uses.
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");

            string[] dataLines = text.Split('\r');
            // Index 0 is the header line. Each data line needs at least seven fields, and
            // int.Parse throws on a non-numeric numeric column.
            for (int i = 1; i < dataLines.Length; i++) {
                if (dataLines[i].Equals(string.Empty)) {
                    continue;
                }


                CharacterAvatarData avatarData = new CharacterAvatarData();
                string[] lineFields = dataLines[i].Split(';');

                avatarData.Id = int.Parse(lineFields[0]);
                avatarData.PetPrefab = lineFields[1];
                avatarData.PetBelong = int.Parse(lineFields[2]);
                avatarData.PrefabAct = int.Parse(lineFields[3]);
                avatarData.PrefabSkill = int.Parse(lineFields[4]);
                avatarData.PrefabGrow = int.Parse(lineFields[5]);
                avatarData.avatarName = lineFields[6];
                list.Add(avatarData);
            }

            WelrotroLog.Debug("PetDataList init sucess");
        }

        /// <summary>
        /// Returns the first row with the id, or logs the id and returns null.
        /// </summary>
        public CharacterAvatarData GetCharacterAvatarDataById(int avatarID) {
            for (int loop = 0; loop < list.Count; loop++) {
                CharacterAvatarData avatarData = list[loop];
                if (avatarData.Id == avatarID) {
                    return avatarData;
                }
            }
            WelrotroLog.Debug("GetPetDataForID : CharacterAvatar petID 错误! petID : " + avatarID);
            return null;
        }
    }
}
