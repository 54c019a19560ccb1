/*
 * Holds one row of the pet skill table as loaded by CharacterSkillList, with every field except
 * skillID kept as text. GetBlockData passes this object to ElementDataList to obtain the matching
 * skill block.
 */
using WelroTro.Data.Customs;

namespace WelroTro.Data.CharacterData
{
    public class CharacterSkillData
    {
        public int skillID;
        public string skillType;
        public string skillName;
        public string skillIcon;
        public string skillEffect;
        public string colour;
        public string skillDesc;
        public string skillNextDesc;

        public CharacterSkillData()
        {

        }

        /// <summary>
        /// 获取一个宠物技能方块。
        /// </summary>
        /// <returns></returns>
        public BlockData GetBlockData()
        {
            return ElementDataList.GetInstance().GetPetSkillToBlockData(this);
        }
    }
}
