/*
 * Checks how table rows become game data: a level joined with its monsters and its score-and-drops
 * row, a monster table fed straight to its private parser, and a player boost string joined to its
 * buff row. Tables are read without a server or boot. The asserts compare tuples of fields, so a
 * change in any one column fails the test.
 */
using System.Linq;
using System.Reflection;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;
using WelroTro.HttpCommand.Data;
using Xunit;

public class TableTests
{
    [Fact]
    public void ALevelJoinsItsRowMonstersAndScoreRow()
    {
        // Fills levelData for level 4 from the tables; later reads go through levelManager and
        // levelMoster.
        CustomsDataList.GetInstance().ReadLevelData(4);
        LevelManagerData level = CustomsDataList.GetInstance().levelData.levelManager;
        Assert.Equal((4, "第4关", 25, 7, 8), (level.levelID, level.levelName, level.levelMoves, level.width, level.height));
        Assert.Equal((3, 5, 2f, "Sky_1"), (level.misMonster, level.levelCostEnergy, level.level_degree_of_difficulty, level.map_sence_sky));

        // Monster 1 has the 10-column row; 3 and 4 the older 9-column rows (icon read, base score defaults to 1000).
        var monsters = CustomsDataList.GetInstance().levelData.levelMoster;
        // Tuples hold ID, HP, skillType, skillIconId and baseScore, in table order.
        Assert.Equal(new[] { (1, 300, "", 0, 1000), (3, 800, "Tooth", 11, 1000), (4, 900, "Mucus", 1, 1000) },
            monsters.Select(m => (m.ID, m.HP, m.skillType, m.skillIconId, m.baseScore)));
        Assert.Equal((5, 3, 3, 2), (monsters[1].rewardGerms, monsters[1].rewardVirus, monsters[1].interval, monsters[1].skillNumber));

        // A battle changes its monsters; reading the level again starts from the table.
        monsters[1].skillType = string.Empty;
        CustomsDataList.GetInstance().ReadLevelData(4);
        // Clearing a monster's skillType and reading level 4 again brings the table value back, so
        // each read builds new monster data.
        Assert.Equal("Tooth", CustomsDataList.GetInstance().levelData.levelMoster[1].skillType);

        LevelScoreAndDropsData score = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(level.levelID);
        // The level's maxScore must match its score-and-drops row.
        Assert.Equal(level.maxScore, score.maxScore);
        Assert.Equal((LevelScoreAndDropsData.LevelType.Type_NormalLevel, 6000, 5000, "12", "10"),
            (score.levelType, score.maxScore, score.stepSCore, score.firstThreeStarEnum, score.firstThreeStarRewardsCount));
        // Type_CopyLevel selects exactly levels 1001 to 1003, in this order.
        Assert.Equal(new[] { 1001, 1002, 1003 }, LevelScoreAndDropsDataList.GetInstance().GetLevelByType(LevelScoreAndDropsData.LevelType.Type_CopyLevel)
            .Cast<LevelScoreAndDropsData>().Select(d => d.levelId));
    }

    [Fact]
    public void AMonsterRowWithItsBaseScoreKeepsItsSkillIconAndATrailingNewlineIsSkipped()
    {
        MosterDataList list = new MosterDataList();
        // Calls the private InitData with a header line, one 10-field row and a trailing newline;
        // a single row results, so the empty last line is not parsed.
        typeof(MosterDataList).GetMethod("InitData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { "ID;HP\n3;800;3;Tooth;5;3;3;2;11;1200\n" });
        MosterData row = (MosterData)Assert.Single(list.mosterList);
        Assert.Equal((11, 1200), (row.skillIconId, row.baseScore));
    }

    [Fact]
    public void APlayerBoostFindsItsBuffRow()
    {
        // Comma-separated fields: ID, a second field and the time, which BuffGetTime keeps as
        // text.
        PlayerBuffData boost = PlayerBuffData.DataFromString("7,2,2024-05-06 07:08:09");
        Assert.Equal((7, "2024-05-06 07:08:09"), (boost.ID, boost.BuffGetTime));
        // GetBuffData looks up the buff row for ID 7.
        Assert.Equal(("double_energy", 2, "60", "双倍体力"), (boost.GetBuffData().Buff_Type, boost.GetBuffData().Buff_Type_key, boost.GetBuffData().Buff_Time, boost.GetBuffData().Buff_Name));
        Assert.Null(PlayerBuffData.DataFromString(string.Empty));
    }
}
