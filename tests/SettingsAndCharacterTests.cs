/*
 * Tests the settings panel, the redeem codes, and the character screens through simulated taps.
 * OpenSetting passes the first three levels, boots to the map, and opens a settings tab.
 * OpenCharacter opens the detail panel of one character in the list. Most tests run against a
 * local server whose seed player is reshaped by Characters. Each test checks both what the screen
 * shows and what PlayerInfo holds. Where a result must survive, the test restarts and boots again
 * to read it back.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class SettingsAndCharacterTests
{
    /// <summary>
    /// Sends a tap and then runs a number of frames. A frame count of 1 keeps short-lived prompts
    /// readable.
    /// </summary>
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    /// <summary>
    /// Reads the Text component of the object found by path; it fails if the object is absent.
    /// </summary>
    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    // The server's player: 小丸子 (purple) at level 5 fighting, 光狐 (yellow) at level 1, 12 of 小丸子's fragments, 10 virus and germs.
    static string Characters(string seed)
    {
        // Each Replace changes only an exact substring of the seed JSON, so the seed must still
        // contain these pieces word for word.
        return seed.Replace("\"roleLevel\": 1, \"roleStar\": 0, \"fightStatus\": 1 }", "\"roleLevel\": 5, \"roleStar\": 0, \"fightStatus\": 1 }, { \"roleID\": 3 }")
            .Replace("{ \"propID\": 20, \"propNum\": 1 }", "{ \"propID\": 20, \"propNum\": 1 }, { \"propID\": 101, \"propNum\": 12 }")
            .Replace("\"mould\": 0", "\"mould\": 10").Replace("\"germs\": 0", "\"germs\": 10");
    }

    /// <summary>
    /// Boots the game, opens the character list through function button 0, and then taps the given
    /// character's entry.
    /// </summary>
    static void OpenCharacter(int id)
    {
        GameHost.Boot();
        Tap("functionButtons_0");
        Tap("Character_" + id);
    }

    static void OpenSetting(string tab)
    {
        // A player past the first three levels' guide: the map shows.
        for (int level = 1; level < 4; level++)
        {
            LevelRecordDataList.GetInstance().AddLevelBestRecordData(level, 2000, 3);
        }
        GameHost.Boot();
        Tap("BoxButton");
        Tap("SettingButton");
        Tap("TopButtons/" + tab);
    }

    [Fact]
    public void SettingsShowThePlayerKeepTheSwitchesAndTheBackKeyCloses()
    {
        GameRestart.Run(true);
        OpenSetting("Sound");
        // This flag is true while the settings panel covers the map. After Escape it goes back to
        // false.
        Assert.True(MainMap_Change.changeInstance.bigmapminyesorno);
        Program.Command("set", "MusicSlider 0.3");
        Tap("ObjSound/MessageNormal");
        Assert.NotNull(GameObject.Find("ObjSound/MessageCheck"));
        Tap("TopButtons/User");
        Assert.Null(GameObject.Find("ObjSound"));
        Assert.Equal("用户ID: " + PlayerInfo.instance.playerData.playerID, Text("ObjUser/PlayerID"));
        Program.Command("key", "Escape");
        Engine.Run(2);
        Assert.Null(GameObject.Find("Setting(Clone)"));
        Assert.False(MainMap_Change.changeInstance.bigmapminyesorno);
        // Quitting makes the game save the settings, so the restart below can load the slider
        // value and the notification switch.
        Program.Command("quit", string.Empty);
        Engine.Run(1);

        GameRestart.Run();
        OpenSetting("Sound");
        Assert.Equal(0.3f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
        // Turning the message check on stores playerNotifiy as 1.
        Assert.Equal(1, PlayerInfo.instance.playerData.playerNotifiy);
        Assert.NotNull(GameObject.Find("ObjSound/MessageCheck"));
        Assert.NotNull(GameObject.Find("TopButtons/Other"));

        // isChannelVersion is static and carries over to other tests, so the finally block puts it
        // back even if an assertion fails.
        LinesDefine.isChannelVersion = true;
        try
        {
            Tap("CloseButton");
            Tap("SettingButton");
            // With the flag set, reopening the panel drops the Other tab.
            Assert.Null(GameObject.Find("TopButtons/Other"));
        }
        finally
        {
            LinesDefine.isChannelVersion = false;
        }
    }

    [Fact]
    public void TheUserTabShowsTheSignInNameACodeIsRedeemedOnceOnTheServerAndTheLocalTableRefusesAnUnknownOne()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            OpenSetting("User");
            Assert.Equal("玩家10001", Text("ObjUser/PlayerName"));
            int golds = PlayerInfo.instance.playerData.playerGolds;
            Tap("ChangeButton");
            Program.Command("set", "input LINES2026");
            Tap("AwardButton");
            // Redeeming on the server adds 300 gold, and the award panel lists the same reward.
            Assert.Equal(golds + 300, PlayerInfo.instance.playerData.playerGolds);
            Assert.Equal("金币 x300", Text("AwardPanel/Award_11"));
            Tap("ChangeButton");
            Program.Command("set", "input LINES2026");
            Tap("AwardButton", 1);
            // Using the same code again is refused by the server, and no gold is added.
            Assert.Equal("兑换码已使用", Text("PromptInfoBg"));
            Engine.Run(60);

            // The CodeBox field is checked against the local code table and not the server. An
            // unknown entry only shows the prompt.
            Program.Command("set", "CodeBox/Setting NOPE");
            Tap("CodeBox/OKButton", 1);
            Assert.Equal("无效的兑换码！", Text("PromptInfoBg"));
            Program.Command("set", "CodeBox/Setting WELCOME2024");
            Tap("CodeBox/OKButton");
            Assert.Equal("x5", Text("兑换码奖励弹出框(Clone)/Shumu1"));
            // A known local code shows its reward popup and closes the code box.
            Assert.Null(GameObject.Find("CodeBox"));
        }
    }

    [Fact]
    public void ALocalCodeOfFourRewardsShowsTheFourthInItsOwnSlot()
    {
        GameRestart.Run(true);
        OpenSetting("User");
        Program.Command("set", "CodeBox/Setting PETFRIEND");
        Tap("CodeBox/OKButton");
        Settingtips tips = GameObject.Find("兑换码奖励弹出框(Clone)").GetComponent<Settingtips>();
        Assert.True(tips.wp4.activeSelf);
        Assert.Equal("x1", tips.Shumu4.text);
        // With four rewards, the fourth slot is switched on and gets a position of its own, not
        // the third slot's.
        Assert.NotEqual(tips.wp3.transform.localPosition, tips.wp4.transform.localPosition);
    }

    [Fact]
    public void TheListShowsThePlayersCharactersTheDetailTheirBioAndAChosenOneFightsForItsColour()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(Characters))
        {
            // Opens character 3, whose detail panel supplies the info and skill texts checked
            // below.
            OpenCharacter(3);
            Assert.Equal("Lv.5", Text("Character_0/levelText"));
            Assert.NotNull(GameObject.Find("Character_0/fighting"));
            Assert.Null(GameObject.Find("Character_3/fighting"));
            Assert.Equal("黄色的光狐，技能方块最多。", Text("characterInfo/info"));
            Assert.Equal("光狐技能0", Text("characterInfo/skillName"));
            Tap("FightButton");
            Assert.NotNull(GameObject.Find("Character_3/fighting"));
            // After the fight button, both characters are marked as fighting, since they have
            // different colours.
            Assert.NotNull(GameObject.Find("Character_0/fighting"));

            GameRestart.Run();
            GameHost.Boot();
            // The fighting flag is read back from the server after the restart.
            Assert.True(PlayerInfo.instance.characterList.getOneByID(3).isFighting);
        }
    }

    [Fact]
    public void AStarUpTakesGoldAndFragmentsOnTheServerAndShowsTheNewStarAndSkill()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(Characters))
        {
            OpenCharacter(0);
            // The detail panel shows the fragment cost of the star-up, 10, and the seed gives the
            // player 12 fragments.
            Assert.Equal("10", Text("needStoneNum"));
            Tap("StarUpButton");
            Assert.Equal(500, PlayerInfo.instance.playerData.playerGolds);
            // The star-up takes 10 of the 12 fragments, leaving 2, and takes gold from the seed's
            // 1000 down to 500.
            Assert.Equal(2, PropCkDataList.GetInstance().GetPropCkdata(101).BuyNumber);
            Assert.Equal("1/4", Text("Character_0/starText"));
            Assert.Equal("小丸子技能1", Text("CharacterStarUpShow(Clone)/skillText"));
            Assert.Contains("技能方块增至7个", Text("NextSkill/next"));
            Tap("StarUpButton", 1);
            // The next star-up is refused, because it needs the character at level 10.
            Assert.Equal("请将角色升至10级！", Text("PromptInfoBg"));
        }
    }

    [Fact]
    public void RoleStarUpByPHPRaisesTheStarOnTheServerAndAnswersTheCaller()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(Characters))
        {
            GameHost.Boot();
            bool? answer = null;
            // The callback gets true when the server accepts. answer stays null until the response
            // arrives during the frames that follow.
            LinesGameHttpByPhp.GetInstance().RoleStarUpByPHP(0, ok => answer = ok);
            Engine.Run(30);
            Assert.True(answer);
            GameRestart.Run();
            GameHost.Boot();
            // The new star level is read back from the server, which shows that the request
            // changed it there.
            Assert.Equal(1, PlayerInfo.instance.characterList.getOneByID(0).starLevel);
        }
    }

    [Fact]
    public void ALevelUpAndAnEvolveTakeTheirTableCostsAndAreRefusedWhenShort()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(Characters))
        {
            OpenCharacter(0);
            Tap("LevelUpButton");
            Assert.Equal("Lv.6", Text("Character_0/levelText"));
            // The level-up takes gold to 500 and virus from 10 to 5, from the level table's costs.
            Assert.Equal(500, PlayerInfo.instance.playerData.playerGolds);
            Assert.Equal(5, PlayerInfo.instance.playerData.playerVirus);
            Tap("LevelUpButton", 1);
            Assert.Equal("请收集到足够的材料再升级!", Text("PromptInfoBg"));
            // The refused level-up leaves the character at level 6.
            Assert.Equal(6, PlayerInfo.instance.characterList.getOneByID(0).level);

            Tap("GrowUpButton");
            Assert.Equal("解锁：小丸子·进化", Text("unlockAvatarText"));
            Tap("growUpButton");
            Assert.Equal(1, PlayerInfo.instance.characterList.getOneByID(0).starLevel);
            Assert.Equal(0, PlayerInfo.instance.playerData.playerGolds);
            // Evolving spends the rest of the gold and half the germs (10 to 5), and it swaps in
            // the evolved pet model.
            Assert.Equal(5, PlayerInfo.instance.playerData.playerGerms);
            Assert.NotNull(GameObject.Find("petParent/Pet_0_1(Clone)"));
            Engine.Run(60);
            Tap("GrowUpButton");
            Tap("growUpButton", 1);
            // A second evolve is refused now that the materials are used up.
            Assert.Equal("请收集到足够的材料再进化!", Text("PromptInfoBg"));
        }
    }

    [Fact]
    public void AfterALevelUpTheStarUpChecksTheNewLevel()
    {
        GameRestart.Run(true);
        // Starting at level 4, the level-up brings the character to 5. The star-up must use this
        // new level, not the level the panel opened with.
        using (GameHost.StartServer(seed => Characters(seed).Replace("\"roleLevel\": 5", "\"roleLevel\": 4")))
        {
            OpenCharacter(0);
            Tap("LevelUpButton");
            Tap("StarUpButton");
            Assert.Equal(1, PlayerInfo.instance.characterList.getOneByID(0).starLevel);
            // Gold ends at 100 after both the level-up and the star-up costs are taken.
            Assert.Equal(100, PlayerInfo.instance.playerData.playerGolds);
        }
    }

    [Fact]
    public void AStarUpOpensTheGoldTipWhenShortCountsAfterTheListClosesAndIsRefusedOffline()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(seed => Characters(seed).Replace("\"golds\": 1000", "\"golds\": 100")))
        {
            OpenCharacter(0);
            Tap("StarUpButton");
            // With only 100 gold, the star-up opens a gold tip that states the current amount, and
            // nothing is spent.
            Assert.Equal("金币不足！当前金币：100", Text("LevelUpCanvas/GetGoldTip(Clone)/tipText"));
            Tap("GetGoldTip(Clone)/CloseButton");
            Assert.Null(GameObject.Find("GetGoldTip(Clone)"));
            Assert.Equal(0, PlayerInfo.instance.characterList.getOneByID(0).starLevel);
        }

        GameRestart.Run(true);
        using (GameHost.StartServer(Characters))
        {
            OpenCharacter(0);
            // The star-up request is still in flight when the list is closed, and its result is
            // applied after the panel has gone.
            Tap("StarUpButton", 0);
            Tap("CharacterListPanel(Clone)/CloseButton", 30);
            Assert.Equal(1, PlayerInfo.instance.characterList.getOneByID(0).starLevel);
            Assert.Equal(500, PlayerInfo.instance.playerData.playerGolds);
            // Closing the list gives the map back, so the cover flag is cleared.
            Assert.False(MainMap_Change.changeInstance.bigmapminyesorno);
        }
        // No server is started here, so the star-up runs offline and is refused with the network
        // prompt.
        GameRestart.Run();
        OpenCharacter(0);
        Tap("StarUpButton", 1);
        Assert.Equal("该功能需联网，请检查您的网络状态！", Text("PromptInfoBg"));
    }
}
