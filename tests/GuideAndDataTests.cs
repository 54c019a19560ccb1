/*
 * These tests cover the main guide and the game's data files. They check the first-run story, the
 * story before level 3, the guide steps after wins, buttons the guide lifts above its background,
 * the guide's path through the character and copy screens, and a character granted by a story.
 * They also check data updates fetched on resume. Most tests set the guide step by saving it, by
 * GameHost.EnterBattle's step argument or by JumpGuideStep, and then tap through and compare
 * Current() with a Step value. The update tests change files in Application.persistentDataPath,
 * and each test that does so deletes them again so the built-in data comes back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;
using Xunit;
using Step = GuideDataManager.MainGuideStep;

public class GuideAndDataTests
{
    /// <summary>
    /// This reads the main guide's current step as an int, so it compares directly with the Step
    /// values cast to int.
    /// </summary>
    static int Current()
    {
        return GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
    }

    /// <summary>
    /// The frame count is adjustable, because story screens advance on taps only one or two frames
    /// apart.
    /// </summary>
    static void Tap(string name, int frames = 30)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    [Fact]
    public void ANewPlayerMeetsTheFirstStoryAndThenTheFirstLevelOnTheHeldMap()
    {
        GameRestart.Run(true);
        // The regex empties the seed's "levels" and "guide" arrays, which makes the server player
        // new. [^\]]* stops at the first closing bracket, so the arrays must contain no nested
        // arrays.
        using (GameHost.StartServer(seed => System.Text.RegularExpressions.Regex.Replace(seed, "\"(levels|guide)\": \\[[^\\]]*\\]", "\"$1\": []")))
        {
            GameHost.Boot();
            // A new player boots into the first story, and the map canvas is not shown yet.
            Assert.Equal((int)Step.StoryMother, Current());
            Assert.Null(GameObject.Find("CanvasMainMap"));
            // Four taps, one frame apart, go through the story's pages.
            for (int i = 0; i < 4; i++)
            {
                Tap("Guide_MainGuide_StoryMother(Clone)", 1);
            }
            Assert.Equal((int)Step.ClickMapLevel1, Current());
            // The map is held at (0, 12, -10) for the first level's guide.
            Assert.Equal(new Vector3(0, 12, -10), ChangeScene.GetMapMove().moveTrans.localPosition);
            GameHost.TapLevel(1);
            Assert.Equal((int)Step.EnterMapLevel1, Current());
            Assert.NotNull(GameObject.Find("CanvasMainMap"));
            // The guide adds a Canvas to the dialog's StartButton to lift it above its background.
            Assert.NotNull(GameObject.Find("NewCheckpointDialogPrefabs2(Clone)/StartButton").GetComponent<Canvas>());
            Tap("StartButton", 60);
            Assert.Equal((int)Step.PlayedGuideLevel1, Current());
            Assert.NotNull(GameObject.Find("GuideBattle_1(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void TheStoryBeforeLevel3TypesOutAdvancesOnTapsAndThenOpensTheLevel()
    {
        GameRestart.Run(true);
        // Level 1 is recorded and the saved guide step is set to OpenLevel3 before boot, so the
        // game starts at that step.
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(1, 2000, 3);
        WelrotroSave.SetString("GUIDE_DATA_SAVED", ((int)Step.OpenLevel3).ToString());
        GameHost.Boot();
        Assert.Equal((int)Step.OpenLevel3, Current());
        // Level 2 is recorded after boot to open level 3 on the map.
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(2, 2000, 3);
        GameHost.TapLevel(3);
        const string Story = "Guide_MainGuide_StoryHamsters(Clone)";
        Text line = GameObject.Find(Story + "/Cell1/messageLabel").GetComponent<Text>();
        // The line types out: one frame in it holds a non-empty prefix shorter than the full 14
        // characters.
        Assert.True(line.text.Length > 0 && line.text.Length < 14 && "仓鼠兄弟：前面的路被挡住了。".StartsWith(line.text), line.text);
        Assert.Null(GameObject.Find("CanvasMainMap"));
        Assert.Null(GameObject.Find("NewCheckpointDialogPrefabs2(Clone)"));
        // The first tap completes the line, the second removes the first cell, and two more taps
        // end the story.
        Tap(Story, 1);
        Assert.Equal("仓鼠兄弟：前面的路被挡住了。", line.text);
        Tap(Story, 1);
        Assert.Null(GameObject.Find(Story + "/Cell1"));
        Tap(Story, 1);
        Tap(Story);
        // The story ending moves the guide on, removes the guide background, and opens level 3's
        // dialog over the map.
        Assert.Equal((int)Step.PlayedGuideLevel3, Current());
        Assert.Null(GameObject.Find(Story));
        Assert.Null(GameObject.Find("GuideUIBackground"));
        Assert.NotNull(GameObject.Find("CanvasMainMap"));
        Assert.NotNull(GameObject.Find("NewCheckpointDialogPrefabs2(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NextAfterTheLevel2WinShowsTheStoryBeforeLevel3NotItsDialog()
    {
        GameRestart.Run(true);
        // The server's player has passed level 1 only; the win board asks it for the level's rank.
        using IDisposable server = GameHost.StartServer(seed => System.Text.RegularExpressions.Regex.Replace(seed, "\\},\n    \\{ \"levelID\": 2[^\\]]*\\]", "}\n  ]"));
        BattleLogic logic = GameHost.EnterBattle(2, (int)Step.OpenLevel3);
        // Up to 12 rounds of 150 frames are allowed, because the monsters keep their full HP here.
        for (int round = 0; round < 12 && !logic.targetComplete; round++)
        {
            GameHost.Drag(GameHost.LongestChain());
            Engine.Run(150);
        }
        Engine.Run(400);
        // The win moves the guide to the hamsters' story, so Next opens that story instead of
        // level 3's dialog.
        Assert.Equal((int)Step.StoryHamsters, Current());
        Tap("Win(Clone)/NextButton", 60);
        Assert.NotNull(GameObject.Find("Guide_MainGuide_StoryHamsters(Clone)"));
        Assert.Null(GameObject.Find("NewCheckpointDialogPrefabs2(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheUnlockPopupAfterTheLevel3WinLeadsToTheCharacterButtonAndItsTapCompletesTheStep()
    {
        GameRestart.Run(true);
        // The server's player has passed levels 1 and 2; the win board asks it for the level's rank.
        using IDisposable server = GameHost.StartServer(seed => seed.Replace("},\n    { \"levelID\": 3, \"levelScore\": 3900, \"levelStar\": 2 }", "}"));
        BattleLogic logic = GameHost.EnterBattle(3, (int)Step.PlayedGuideLevel3);
        // The monsters are cut to 10 HP so a few chains win.
        logic.battleMoster.mosterList.ForEach(m => m.mosterHP = 10);
        for (int round = 0; round < 5 && !logic.targetComplete; round++)
        {
            GameHost.Drag(GameHost.LongestChain());
            Engine.Run(120);
        }
        Engine.Run(400);
        // The win shows the character-unlock pop-up over the guide background.
        Assert.NotNull(GameObject.Find("GuideUIBackground"));
        Tap("NewFunctionCharacter(Clone)/SureButton");
        Assert.Null(GameObject.Find("DownScene"));
        Assert.Equal((int)Step.ClickFunctionCharacter, Current());
        // Function button 1 is shown only in its locked form, with its level text.
        Assert.Equal("10关开启", GameObject.Find("guideMainCanvas/functionButtonsUnables_1/Text").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("guideMainCanvas/functionButtons_1"));
        // The character button gets a Canvas with overrideSorting to sit above the guide
        // background, and the map's settings button stays.
        Canvas lifted = GameObject.Find("guideMainCanvas/functionButtons_0").GetComponent<Canvas>();
        Assert.True(lifted.overrideSorting && GameObject.Find("guideMainCanvas/GuideUIBackground") != null);
        Assert.NotNull(GameObject.Find("CanvasMainMap/MapBox/SettingButton"));

        // Tapping the lifted button completes the step. Its Canvas and the background are removed.
        Tap("functionButtons_0");
        Assert.Equal((int)Step.ClickCharacterID0, Current());
        Assert.Null(GameObject.Find("guideMainCanvas/GuideUIBackground"));
        Assert.Null(GameObject.Find("guideMainCanvas/functionButtons_0").GetComponent<Canvas>());
        // A later step's target is lifted: the character button no longer completes it.
        GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)Step.ClickFunctionSign);
        Tap("functionButtons_0");
        Assert.Equal((int)Step.ClickFunctionSign, Current());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCharacterScreensButtonsLeadTheGuideThroughCharacter0sLevelUpBackToTheMap()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)Step.ClickFunctionCharacter);
            Tap("functionButtons_0");
            // Each target must carry the guide's Canvas before its tap. The four taps level
            // character 0 up to 2 and end at EnterMapLevel4.
            foreach (string target in new[] { "List/Character_0", "LevelUpButton", "CharacterDetailInfo(Clone)/CloseButton", "CharacterListPanel(Clone)/CloseButton" })
            {
                Assert.NotNull(GameObject.Find(target).GetComponent<Canvas>());
                Tap(target);
            }
            Assert.Equal((int)Step.EnterMapLevel4, Current());
            Assert.Equal(2, PlayerInfo.instance.characterList.getOneByID(0).level);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void TheCopyButtonsStepLeadsToTheCopyScreensStoryAndThenItsFirstStage()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(41)))
        {
            GameHost.Boot();
            // At this step the copy button is lifted. Its tap, 90 frames, and four story taps two
            // frames apart lead to ClickCopyLevel.
            GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)Step.ClickFunctionCopyLevel);
            Assert.NotNull(GameObject.Find("functionButtons_4").GetComponent<Canvas>());
            Tap("functionButtons_4", 90);
            for (int i = 0; i < 4; i++)
            {
                Tap("Guide_MainGuide_StoryCopyLevel(Clone)", 2);
            }
            Engine.Run(30);
            Assert.Equal((int)Step.ClickCopyLevel, Current());
            Assert.NotNull(GameObject.Find("CopyLevelCanvas/Stage1").GetComponent<Canvas>());
            // The lifted Stage1 opens the stage dialog and moves to the next story step.
            Tap("Stage1", 60);
            Assert.Equal((int)Step.StoryCopyLevel2, Current());
            Assert.NotNull(GameObject.Find("EnterCopyDialogPrefab(Clone)"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void TheCharacterOfAStoryIsGrantedOnTheServerAndGrantedAgainAfterASyncThatLacksIt()
    {
        // The seed passes through GameHost.Passed(5), and its "roleLevel" is changed from 1 to 2.
        System.Func<string, string> edit = seed => GameHost.Passed(5)(seed).Replace("\"roleLevel\": 1", "\"roleLevel\": 2");
        GameRestart.Run(true);
        using (GameHost.StartServer(edit))
        {
            GameHost.Boot();
            // Jumping to this story and tapping through its pages must grant character 1 on the
            // server. OK then moves the guide to OpenLevel7.
            GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)Step.StoryXiaoyu);
            Engine.Run(30);
            for (int i = 0; i < 4; i++)
            {
                Tap("Guide_MainGuide_StoryXiaoyu(Clone)", 1);
            }
            Engine.Run(60);
            Assert.Contains("\"roleID\":\"1\"", ServerRoles());
            Tap("CGetRole(Clone)/OKButton");
            Assert.Equal((int)Step.OpenLevel7, Current());
        }
        // A new server from the same seed lacks character 1. Restarting and booting must sync it
        // back to both the server and the local list.
        using (GameHost.StartServer(edit))
        {
            Assert.DoesNotContain("\"roleID\":\"1\"", ServerRoles());
            GameRestart.Run();
            GameHost.Boot();
            Assert.Contains("\"roleID\":\"1\"", ServerRoles());
            Assert.NotNull(PlayerInfo.instance.characterList.getOneByID(1));
        }
        Assert.Empty(Engine.Exceptions);
    }

    static string ServerRoles()
    {
        // This posts an empty form to getAllPlayerRoles under the GAME_SERVER base address and
        // blocks on .Result for the raw response text. Callers search that text for the role ID.
        return new System.Net.Http.HttpClient().PostAsync(System.Environment.GetEnvironmentVariable("GAME_SERVER") + "/PlayerRoleAction/getAllPlayerRoles/",
            new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>())).Result.Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void OnResumeChangedDataFilesAreFetchedFromTheUpdateAddressKeptAndReadInPlaceOfTheBuiltInOnes()
    {
        GameRestart.Run(true);
        // Updates fetched on an earlier test's resume are forgotten.
        foreach (string file in new[] { "welrotroVersion.csv", "1.0.1_text.csv", "1.0.2_Text_Data.csv" })
        {
            File.Delete(Path.Combine(Application.persistentDataPath, file));
        }
        WelrotroVersionDataList.GetInstance().oldVersion();
        WelrotroTextList.instance().ReLoadData();
        WelrotroLanguage.GetInstance().ReLoadData();
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            Assert.Equal("更新", WelrotroTextList.instance().getText("Update_Title", "cn"));
            Assert.Equal("当前可携带", WelrotroLanguage.GetInstance().GetText("Item_prop_select_tip1"));
            // A pause followed by a resume starts the update check, and 60 frames let it fetch the
            // files and finish.
            Program.Command("pause", "");
            Program.Command("resume", "");
            Engine.Run(60);
            Assert.Equal(WelrotroVersionUpdate.VERSION_TYPE.UPDATED_SUCCEED, WelrotroVersionUpdate.versionType);
            // The fetched text replaces the built-in text in both languages. After a reload, the
            // language list reads the fetched file too.
            Assert.Equal(("资料已更新", "Data updated"), (WelrotroTextList.GetString("Update_Title"), WelrotroTextList.instance().getText("Update_Title", "en")));
            WelrotroLanguage.GetInstance().ReLoadData();
            Assert.Equal("本关可携带", WelrotroLanguage.GetInstance().GetText("Item_prop_select_tip1"));
            // The kept version list must record the fetched Text_Data.csv file at 1.0.2.
            Assert.Contains("Text_Data.csv;CSV;0;1.0.2", File.ReadAllText(Path.Combine(Application.persistentDataPath, "welrotroVersion.csv")));
        }
        // Offline the check fails and the kept files stay in use.
        Program.Command("pause", "");
        Program.Command("resume", "");
        Engine.Run(60);
        Assert.Equal(WelrotroVersionUpdate.VERSION_TYPE.UPDATED_DEFEATED, WelrotroVersionUpdate.versionType);
        Assert.Equal("资料已更新", WelrotroTextList.GetString("Update_Title"));
    }

    [Fact]
    public void AChangedBundleWithADottedVersionIsFetchedAndAFailedFetchEndsTheUpdateAsFailed()
    {
        // URL0 is pointed at a local file, so the update list is read from disk.
        string list = Path.Combine(Application.persistentDataPath, "bundleUpdata.csv");
        string url = WelrotroVersionUpdate.URL0;
        WelrotroVersionUpdate.URL0 = "file://" + list;
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            foreach (string bundle in new[] { "none.unity3d", "avatar.png" })
            {
                // The list has an APK row at 1.0.4 and an "avatar" bundle row at the dotted
                // version 1.0.3. Only the bundle's file name changes between the two rounds.
                File.WriteAllText(list, "fileName;type;skipLine;version;language;multiScreen;channel;URL;prompt;localPath\nLines;APK;0;1.0.4;x;x;x;x;1;x\n"
                    + "avatar;assetbundle;0;1.0.3;x;x;x;https://update.example/bundles/" + bundle + ";1;x\n");
                Program.Command("pause", "");
                Program.Command("resume", "");
                Engine.Run(60);
                // Fetching "none.unity3d" fails and ends the update as failed. Fetching
                // "avatar.png" succeeds.
                Assert.Equal(bundle == "none.unity3d" ? WelrotroVersionUpdate.VERSION_TYPE.UPDATED_DEFEATED : WelrotroVersionUpdate.VERSION_TYPE.UPDATED_SUCCEED, WelrotroVersionUpdate.versionType);
            }
        }
        // URL0 is restored and the kept version list deleted, so later tests start from the
        // built-in versions.
        WelrotroVersionUpdate.URL0 = url;
        File.Delete(Path.Combine(Application.persistentDataPath, "welrotroVersion.csv"));
        WelrotroVersionDataList.GetInstance().oldVersion();
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ARemoteListWithAHigherMajorVersionAsksForTheNewApp()
    {
        WelrotroVersionDataList versions = WelrotroVersionDataList.GetInstance();
        // A remote APK version of 2.0.0 has a higher major number, so the check reports that a new
        // app is needed.
        versions.InitNewVersionData("fileName;type;skipLine;version;language;multiScreen;channel;URL;prompt;localPath\nLines;APK;0;2.0.0;x;x;x;x;1;x\n");
        Assert.True(versions.CheckAPKVersion());
    }
}
