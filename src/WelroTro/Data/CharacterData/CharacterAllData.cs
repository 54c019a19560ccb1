/*
 * Joins a player's saved character record with the static tables: the basic row by id, a level row
 * from one of two level tables, the grow rows for the current and previous star, and avatar rows.
 * From these, initData derives the current attack, the per-level attack gain now and after the
 * next star, the next look, and the looks the character may show. The results are computed once,
 * so a changed player record needs another initData call.
 */
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

namespace WelroTro.Data.CharacterData {
    public class CharacterAllData {
        public PlayerCharacterData playerCharacterData;
        public CharacterBasicData basicData;
        public CharacterLevelData levelData;
        public CharacterGrowDataByLevel growDataByLevel;
        /// <summary>
        /// Grow row for one star below the current one. It is null when no such row exists, as at
        /// star 0, where star -1 is looked up.
        /// </summary>
        public CharacterGrowDataByLevel lastGrowDataByLevel;

        public int id;
        public int attack; //角色的实际攻击力
        public int growbasicAttackAddPerLevel; //当前了生长等级增加攻击力
        public CharacterAvatarData avatarDataByNextGrowLevel; //享受下一级星星等级的角色形象数据.
        public CharacterAvatarData avatarDataNow; //角色当前的形象数据.
        public int nextGrowbasicAttackAddPerLevel; //下一级增长攻击力
        public IList<CharacterLevelOrGrowDataGoods> levelUpNeedGoodsList; //等级上升所需要的物品
        public IList<CharacterLevelOrGrowDataGoods> starLevelUpNeedGoodsList; //星级上升所需要的物品
        public List<CharacterAvatarData> enableShowAvatarDataList; //可供展示的形象列表.
        
        public CharacterAllData(PlayerCharacterData playerCharacterData_) {
            initData(playerCharacterData_);
        }

        public void initData(PlayerCharacterData playerCharacterData_) {
            id = playerCharacterData_.id;
            playerCharacterData = playerCharacterData_;
            // The id must match a row that CharacterBasicList kept, which excludes rows with
            // isRoleShow 0. A null result here is dereferenced on the next line.
            basicData = CharacterBasicList.instance.getOneById(playerCharacterData.id);

            // Only list ids 1 and 2 pick a level table.
            if (basicData.levelDataListId == 1) {
                levelData = CharacterLevelList.instance.getOneByLevel(playerCharacterData.level);
            } else if (basicData.levelDataListId == 2) {
                levelData = CharacterLevelList1.instance.getOneByLevel(playerCharacterData.level);
            }

            growDataByLevel = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel(playerCharacterData.id, playerCharacterData.starLevel);
            lastGrowDataByLevel = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel(playerCharacterData.id, playerCharacterData.starLevel - 1);
            //角色当前的形象数据
            avatarDataNow = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(playerCharacterData.avatarID);

            // With no row for the current star (for example at the top star), there is no next look.
            avatarDataByNextGrowLevel = null;
            if (growDataByLevel != null) {
                //角色下一个生长级别的形象数据.
                avatarDataByNextGrowLevel = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(growDataByLevel.avatarId);
            }

            //此时创建当前等级可供展示形象列表.
            enableShowAvatarDataList = new List<CharacterAvatarData>();
            //添加进角色基础形象信息.
            CharacterAvatarData basicCharacterAvatarData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(basicData.avatarId);
            enableShowAvatarDataList.Add(basicCharacterAvatarData);

            //添加角色通过进化可以使用的形象信息.
            for (int i = 1; i < playerCharacterData.starLevel; i++) //最大等级的形象不会额外添加，所以不会有角色之前等级享受最大级别的时候.
            {
                var starGrowDataByLevel = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel(playerCharacterData.id, i);
                if (starGrowDataByLevel == null) continue;
                
                var starAvatarData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(starGrowDataByLevel.avatarId);
                if (starAvatarData == null) continue;
                
                //判断列表里面是否有重复数据，如果有重复之间跳过.
                bool checkRepeat = false;
                // Compares by avatar Id, so a look shared by several stars, or equal to the basic
                // look, is listed once.
                for (int j = 0; j < enableShowAvatarDataList.Count; j++) {
                    CharacterAvatarData needCheckCharacterAvatarData = enableShowAvatarDataList[j];
                    if (needCheckCharacterAvatarData.Id == starAvatarData.Id) {
                        checkRepeat = true;
                        break;
                    }
                }
                if (!checkRepeat) {
                    enableShowAvatarDataList.Add(starAvatarData);
                }
                
            }

            // The current per-level gain comes from the previous star's grow row, or from the
            // basic row when there is no such row.
            growbasicAttackAddPerLevel = basicData.basicAttackAddPerLevel;
            if (lastGrowDataByLevel != null) {
                growbasicAttackAddPerLevel = lastGrowDataByLevel.basicAttackAddPerLevel;
            }
            
            // Attack grows linearly from level 1: basicAttack 100, gain 5 and level 10 give 100 +
            // 5 * 9 = 145.
            attack = basicData.basicAttack + growbasicAttackAddPerLevel * (playerCharacterData.level - 1);
            // Without a grow row for the current star, the gain after the next star equals the
            // current gain.
            nextGrowbasicAttackAddPerLevel = growbasicAttackAddPerLevel;
            if (growDataByLevel != null) {
                nextGrowbasicAttackAddPerLevel = growDataByLevel.basicAttackAddPerLevel;
            }
        }
    }
}
