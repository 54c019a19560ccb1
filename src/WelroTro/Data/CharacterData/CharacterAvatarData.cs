namespace WelroTro.Data.CharacterData {
    /// <summary>
    /// 角色形象数据.
    /// </summary>
    public class CharacterAvatarData {
        public int Id;                                //宠物ID.
        public string PetPrefab;                      //预置文件名.
        /// <summary>
        /// Side: 1 melee, 2 ranged, 3 support.
        /// </summary>
        public int PetBelong;                         //宠物阵营. 1:近战，2:远程，3：辅助.
        public int PrefabAct;                         //预置空闲动作文件.
        public int PrefabSkill;                       //预置技能动作文件.
        public int PrefabGrow;                        //预置进化动作文件.
        public string avatarName;                     //显示名称.
    }
}
