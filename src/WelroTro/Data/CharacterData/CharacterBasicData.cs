/*
 * Holds one row of the character basic table, parsed from a line that has already been split. The
 * fields cover identity and display, level and attack settings, the base skill, then the same four
 * fields for each of stars one to four (skill id, skill block count, material ids, material
 * counts), and finally visibility and the star cap. The constructor consumes exactly 34 fields,
 * which is the count CharacterBasicList checks before calling it.
 */
using UnityEngine;

namespace WelroTro.Data.CharacterData {
    public class CharacterBasicData {
        public int id;                          //角色id
        public BlockColorType.BLOCK_COLOR color;//角色颜色
        public string iconName;                 //角色图标名称
        public int avatarId;                    //角色形象id
        public string name;                     //角色名称
        public int maxLevel;                    //角色级别上限
        /// <summary>
        /// Chooses the level table in CharacterAllData: 1 selects CharacterLevelList and 2 selects
        /// CharacterLevelList1.
        /// </summary>
        public int levelDataListId;             //角色级别数据Lsit Id
        /// <summary>
        /// Attack at level 1; CharacterAllData adds the per-level gain once for each level above 1.
        /// </summary>
        public int basicAttack;                 //角色基础攻击力 基础攻击力为1时。
        public int basicAttackAddPerLevel;      //角色级别提升每级攻击力增长
        public int skillType;                   //角色技能　一星前所用技能id.
        public int skillUseAttackMult;          //角色技能使用伤害倍率.整数。
        public int createSkillBlockNum;         //角色通过技能能够获得的方块数量.
        public string headIcon;                 //角色头像icon图片名
        public string Resume;                   //角色简介
        public int StoneID;                     //圣火石ID
        public int StoneNum;                    //圣火石碎片数量
        public int oneStarSkillID;              //获得1星技能ID
        public int oneStarShowNeed;             //解锁技能方块数量
        /// <summary>
        /// Parsed by SplitStr. Entry i of oneStarUpNum is the count for entry i of this array.
        /// </summary>
        public int[] oneStarUpNeed;             //角色进化到1星所需材料
        public int[] oneStarUpNum;              //角色进化到1星所需材料数量
        public int twoStarSkillID;              //获得2星技能ID
        public int twoStarShowNeed;             //解锁技能方块数量
        public int[] twoStarUpNeed;             //角色进化到2星所需材料
        public int[] twoStarUpNum;              //角色进化到2星所需材料数量
        public int threeStarSkillID;            //获得3星技能ID
        public int threeStarShowNeed;           //解锁技能方块数量
        public int[] threeStarUpNeed;           //角色进化到3星所需材料
        public int[] threeStarUpNum;            //角色进化到3星所需材料数量
        public int fourStarSkillID;             //获得4星技能ID
        public int fourStarShowNeed;            //解锁技能方块数量
        public int[] fourStarUpNeed;            //角色进化到4星所需材料
        public int[] fourStarUpNum;             //角色进化到4星所需材料数量
        /// <summary>
        /// Rows with 0 here are dropped by CharacterBasicList during loading.
        /// </summary>
        public int isRoleShow;                  //角色是否可见
        public int maxStar;                     //限制星星等级
        
        /// <summary>
        /// Reads the columns in fixed order with a running index, so a change in the table's column
        /// order needs the same change here. int.Parse throws on an empty or non-numeric numeric
        /// column.
        /// </summary>
        public CharacterBasicData(string[] strs) {
            int index = 0;
            id = int.Parse(strs[index++]);
            color = (BlockColorType.BLOCK_COLOR)(int.Parse(strs[index++]));
            iconName = strs[index++];
            avatarId = int.Parse(strs[index++]);
            name = strs[index++];
            maxLevel = int.Parse(strs[index++]);
            levelDataListId = int.Parse(strs[index++]);
            basicAttack = int.Parse(strs[index++]);
            basicAttackAddPerLevel = int.Parse(strs[index++]);
            skillType = int.Parse(strs[index++]);
            skillUseAttackMult = int.Parse(strs[index++]);
            createSkillBlockNum = int.Parse(strs[index++]);
            headIcon = strs[index++];
            Resume = strs[index++];
            StoneID = int.Parse(strs[index++]);
            StoneNum = int.Parse(strs[index++]);
            oneStarSkillID = int.Parse(strs[index++]);
            oneStarShowNeed = int.Parse(strs[index++]);
            oneStarUpNeed = SplitStr(strs[index++]);
            oneStarUpNum = SplitStr(strs[index++]);
            twoStarSkillID = int.Parse(strs[index++]);
            twoStarShowNeed = int.Parse(strs[index++]);
            twoStarUpNeed = SplitStr(strs[index++]);
            twoStarUpNum = SplitStr(strs[index++]);
            threeStarSkillID = int.Parse(strs[index++]);
            threeStarShowNeed = int.Parse(strs[index++]);
            threeStarUpNeed = SplitStr(strs[index++]);
            threeStarUpNum = SplitStr(strs[index++]);
            fourStarSkillID = int.Parse(strs[index++]);
            fourStarShowNeed = int.Parse(strs[index++]);
            fourStarUpNeed = SplitStr(strs[index++]);
            fourStarUpNum = SplitStr(strs[index++]);
            isRoleShow = int.Parse(strs[index++]);
            maxStar = int.Parse(strs[index++]);
        }

        /// <summary>
        /// Splits a '|'-separated list of integers; for example, "3|7" gives [3, 7] and "5" gives
        /// [5]. An empty string yields one empty part, on which int.Parse throws.
        /// </summary>
        public int[] SplitStr(string str) {
            string[] parts = str.Split('|');
            int[] arr = new int[parts.Length];
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = int.Parse(parts[i]);
            }
            return arr;
        }
    }
}
