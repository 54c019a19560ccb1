/*
 * Loads the pet skill table once, on the first GetInstance call, into an untyped ArrayList of
 * CharacterSkillData, and finds skills by id. Each non-blank line after the header needs at least
 * eight ';' fields: an integer id, with the rest kept as strings. The constructor is public, so
 * any extra instance reads the file again, separately from the shared one.
 */
using System.Collections;
using System;

namespace WelroTro.Data.CharacterData
{
    public class CharacterSkillList
    {
        public CharacterSkillList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static CharacterSkillList _instance = null;
        public static CharacterSkillList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new CharacterSkillList();
            }
            return _instance;
        }

        public ArrayList petSkillList;
        private string CSVName = "Pet_Skill.csv";

        //初始化数据.
        public void InitData(string data)
        {
            // On an empty file this returns before petSkillList is created, so the list stays
            // null.
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("PetSkillDataList InitData : Data initialization failed!");
                return;
            }

            // Created after the empty check, so a second InitData call replaces the list rather
            // than adding to it.
            petSkillList = new ArrayList();

            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] allLineString = data.Split('\r');
            // Skips one header line and blank lines.
            for (int loop = 1; loop < allLineString.Length; loop++)
            {
                CharacterSkillData petSkillData = new CharacterSkillData();
                string dataLineText = allLineString[loop];
                if (dataLineText.Equals(string.Empty))
                {
                    continue;
                }
                string[] lineFields = dataLineText.Split(';');
                petSkillData.skillID = int.Parse(lineFields[0]);
                petSkillData.skillType = lineFields[1];
                petSkillData.skillName = lineFields[2];
                petSkillData.skillIcon = lineFields[3];
                petSkillData.skillEffect = lineFields[4];
                petSkillData.colour = lineFields[5];
                petSkillData.skillDesc = lineFields[6];
                petSkillData.skillNextDesc = lineFields[7];

                petSkillList.Add(petSkillData);
            }

            WelrotroLog.Debug("PetSkillDataList InitData Sucess");
        }

        /// <summary>
        /// 根据宠物技能id 获取宠物技能数据.
        /// </summary>
        /// <param name="skillID"> 宠物技能id.</param>
        /// <returns></returns>
        public CharacterSkillData GetPetSkill(int skillID)
        {
            for (int i = 0; i < petSkillList.Count; i++)
            {
                // Each element is cast back from object; InitData adds only CharacterSkillData,
                // and the first match by id is returned, or null if there is none.
                var petSkill = (CharacterSkillData)petSkillList[i];
                if (petSkill.skillID == skillID)
                {
                    return petSkill;
                }
            }

            return null;
        }
    }
}
