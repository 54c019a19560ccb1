/*
 * These tests build CharacterAllData from a PlayerCharacterData and check the combined values
 * against the shipped table rows. They also check that the skill table still loads when its text
 * ends in a newline. Goods turns a goods list into (type, count) pairs so that whole lists compare
 * in one assertion. Skill finds the skill ID for the character's ID and star level, then reads
 * that skill's name.
 */
using System.Linq;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using Xunit;

public class CharacterDataTests
{
    static (int, int)[] Goods(System.Collections.Generic.IList<CharacterLevelOrGrowDataGoods> goods)
    {
        return goods.Select(g => ((int)g.type, g.count)).ToArray();
    }

    static string Skill(CharacterAllData data)
    {
        int skillID = CharacterBasicList.instance.getSkillIDById(data.id, data.playerCharacterData.starLevel);
        return CharacterSkillList.GetInstance().GetPetSkill(skillID).skillName;
    }

    [Fact]
    public void CombinedCharacterDataFollowsTheShippedRows()
    {
        // 暗夜 (id 2): basic attack 11, level table 2; the star-1 row grows 5 per level, the star-2 row 6 and looks 22.
        CharacterAllData night = new CharacterAllData(new PlayerCharacterData { id = 2, level = 5, starLevel = 2, avatarID = 12 });
        // Attack is the base plus the per-level growth times (level − 1): 11 + 5 × 4 = 31.
        Assert.Equal(11 + 5 * (5 - 1), night.attack);
        Assert.Equal(6, night.nextGrowbasicAttackAddPerLevel);
        Assert.Equal("暗夜·进化", night.avatarDataNow.avatarName);
        Assert.Equal(22, night.avatarDataByNextGrowLevel.Id);
        Assert.Equal(new[] { 2, 12 }, night.enableShowAvatarDataList.Select(a => a.Id));
        Assert.Equal(new[] { (0, 600), (3, 5) }, Goods(night.levelData.goodsList));
        Assert.Equal(15, night.growDataByLevel.needPlayerLevel);
        Assert.Equal(new[] { (0, 1500), (2, 15) }, Goods(night.growDataByLevel.goodsList));
        Assert.Equal("暗夜技能2", Skill(night));

        // 小丸子 (id 0) with no stars: growth from the basic row (2 per level), level table 1, base skill.
        CharacterAllData maruko = new CharacterAllData(new PlayerCharacterData { id = 0, level = 3, starLevel = 0, avatarID = 0 });
        // With no stars: 10 + 2 × 2 = 14.
        Assert.Equal(10 + 2 * (3 - 1), maruko.attack);
        Assert.Equal(3, maruko.nextGrowbasicAttackAddPerLevel);
        Assert.Equal(10, maruko.avatarDataByNextGrowLevel.Id);
        Assert.Equal(new[] { 0 }, maruko.enableShowAvatarDataList.Select(a => a.Id));
        Assert.Equal(new[] { (0, 300), (3, 3) }, Goods(maruko.levelData.goodsList));
        Assert.Equal("小丸子技能0", Skill(maruko));
    }

    [Fact]
    public void ASkillFileEndingInANewlineStillLoads()
    {
        // The shared skill list is loaded again from the file with "\n" added at the end. The
        // trailing empty line must not break parsing, so lookups still work afterwards.
        CharacterSkillList.GetInstance().InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile("Pet_Skill.csv") + "\n");
        Assert.Equal("小丸子技能0", CharacterSkillList.GetInstance().GetPetSkill(CharacterBasicList.instance.getSkillIDById(0, 0)).skillName);
    }
}
