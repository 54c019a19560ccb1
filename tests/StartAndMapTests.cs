/*
 * Covers boot, the main map and the session: sign-in and sync against a local server, chapter
 * names and locks, opening and closing the level entry dialog, switching chapters, a failed
 * chapter download, periodic saves, quitting and restarting offline, a forced update and logout.
 * Each test resets with GameRestart.Run; progress is set either by recording level results offline
 * or by a server seed from GameHost.Passed. Several tests stop the server before acting, to check
 * what the game does offline or after a download fails. Most end by checking Engine.Exceptions is
 * empty, so a logged exception fails the test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
using Xunit;

public class StartAndMapTests
{
    /// <summary>
    /// Find returns null while the entry dialog is closed, which the tests use as the closed check.
    /// </summary>
    const string Dialog = "3DScene/Canvas/NewCheckpointDialogPrefabs2(Clone)";

    static GameObject Lock(int level)
    {
        // mapButtonLock is indexed from 0, so level 4 reads index 3; an active lock means the
        // level is not open.
        return ChangeScene.GetMainMapCell().mapButtonLock[level - 1];
    }

    static void PassLevels(int last)
    {
        for (int level = 1; level <= last; level++)
        {
            // Records a best of 2000 points with 3 stars for levels 1 to last, so level last + 1
            // opens; PassLevels(3) opens 4 and leaves 5 locked.
            LevelRecordDataList.GetInstance().AddLevelBestRecordData(level, 2000, 3);
        }
    }

    [Fact]
    public void BootSignsInLogsInSyncsAndOpensTheMapOfTheNewestLevel()
    {
        GameRestart.Run(true);
        // Both statics are cleared first so the later assert shows that boot set them; the seed's
        // payType is switched to 1 for the same reason.
        LinesDefine.IsPayChoose = 0;
        MailPanel.SystemMailRedTag = 0;
        using (GameHost.StartServer(seed => seed.Replace("\"payType\": 0", "\"payType\": 1")))
        {
            GameHost.Boot();
        }
        PlayerData player = PlayerInfo.instance.playerData;
        Assert.Equal((10001L, 1, 1), (player.playerID, LinesDefine.IsPayChoose, MailPanel.SystemMailRedTag));
        // Besides the currencies, the seed's records make level 4 the newest open level.
        Assert.Equal((1000, 50, 4), (player.playerGolds, player.playerDiamonds, LevelRecordDataList.GetInstance().GetMaxOpenLevel()));
        Assert.True(LinesDefine.IsConnnet && PlayerInfo.instance.IsLogin);
        Assert.Equal((0, false), (ChangeScene.GetNowSceneIndex(), Lock(4).activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMapShowsItsChapterAndOpensTheEntryDialogOfAnOpenLevelOnly()
    {
        GameRestart.Run(true);
        PassLevels(3);
        GameHost.Boot();
        Assert.Equal("鸡鸣小镇", GameObject.Find("CanvasMainMap/MapName").GetComponent<Text>().text);
        Assert.Equal("鸡鸣小镇，冒险从这里开始", GameObject.Find("CanvasMainMap/MapDesc").GetComponent<Text>().text);
        // Neither arrow exists while only the first chapter is reached.
        Assert.Null(GameObject.Find("CanvasMainMap/LeftButton"));
        Assert.Null(GameObject.Find("CanvasMainMap/RightButton"));
        Assert.Equal((false, true), (Lock(4).activeSelf, Lock(5).activeSelf));

        // Tapping locked level 5 opens no dialog, while open level 4 does and loads its level
        // data.
        GameHost.TapLevel(5);
        Assert.Null(GameObject.Find(Dialog));
        GameHost.TapLevel(4);
        Assert.NotNull(GameObject.Find(Dialog));
        Assert.Equal(4, CustomsDataList.GetInstance().levelData.levelManager.levelID);
        // Both the Escape key and the close button close the dialog, and the map camera is active
        // again.
        Program.Command("key", "Escape");
        Engine.Run(1);
        Assert.Null(GameObject.Find(Dialog));
        GameHost.TapLevel(4);
        Program.Command("tap", "CloseButton");
        Engine.Run(1);
        Assert.Null(GameObject.Find(Dialog));
        Assert.True(Big_Map_Main.big_Map_Main.sakuraCamera.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LeftAndRightSwitchBetweenTheChaptersReached()
    {
        GameRestart.Run(true);
        // Passing 60 levels makes chapter index 1 the newest, so boot opens it and shows no right
        // arrow.
        using (GameHost.StartServer(GameHost.Passed(60)))
        {
            GameHost.Boot();
            Assert.Equal((1, "迷雾森林"), (ChangeScene.GetNowSceneIndex(), GameObject.Find("CanvasMainMap/MapName").GetComponent<Text>().text));
            Assert.Null(GameObject.Find("CanvasMainMap/RightButton"));
            GameObject.Find("CanvasMainMap/LeftButton").GetComponent<Button>().onClick.Invoke();
            Engine.Run(30);
        }
        Assert.Equal((0, "鸡鸣小镇"), (ChangeScene.GetNowSceneIndex(), GameObject.Find("CanvasMainMap/MapName").GetComponent<Text>().text));
        Assert.Null(GameObject.Find("CanvasMainMap/LeftButton"));
        Assert.NotNull(GameObject.Find("CanvasMainMap/RightButton"));
    }

    [Fact]
    public void AChapterWhoseDownloadFailsEndsTheLoadingAndTheTouchBlock()
    {
        GameRestart.Run(true);
        // Chapter 1 is downloaded again, not read from the cache of an earlier test.
        string cached = Path.Combine(Application.persistentDataPath, "AssetBundles", "mapScence", "MapScene_1.unity3d");
        if (File.Exists(cached))
        {
            File.Delete(cached);
        }
        // Passing 120 levels opens chapter index 2; the server stops before the left tap, so
        // loading chapter 1 fails.
        using (GameHost.StartServer(GameHost.Passed(120)))
        {
            GameHost.Boot();
        }
        GameObject.Find("CanvasMainMap/LeftButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(30);
        // After the failure the map stays at index 2 and neither the loading screen nor the touch
        // block remains.
        Assert.Equal((2, false, false), (ChangeScene.GetNowSceneIndex(), GameObject.Find("GameLoading") != null, GameObject.Find("touchCut") != null));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheSessionSavesPlayerDataEachSecondAndAsksForANewLoginWhenTheServerComesBack()
    {
        GameRestart.Run(true);
        GameHost.Boot();
        Assert.False(LinesDefine.IsConnnet);
        // Two rounds, 4321 then 4322: after 1.1 seconds a fresh PlayerData loads the value just
        // set, so the save runs at least once a second.
        for (int golds = 4321; golds < 4323; golds++)
        {
            PlayerInfo.instance.playerData.playerGolds = golds;
            Engine.RunSeconds(1.1f);
            PlayerData saved = new PlayerData();
            saved.LoadData();
            Assert.Equal(golds, saved.playerGolds);
        }

        // Starting the server after an offline boot is expected to bring up the re-login tip
        // within 30 frames.
        using (GameHost.StartServer())
        {
            Engine.Pause(false);
            Engine.Run(30);
        }
        Assert.NotNull(GameObject.Find("ReLoginTip(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ProgressSurvivesQuittingAndStartingAgainOffline()
    {
        GameRestart.Run(true);
        PassLevels(3);
        GameHost.Boot();
        PlayerInfo.instance.playerData.playerGolds = 777;
        // Sixty frames let the gold change be saved, and the frame after Application.Quit lets
        // quit handling run before the offline reboot.
        Engine.Run(60);
        Application.Quit();
        Engine.Frame();

        GameHost.Boot();
        Assert.False(LinesDefine.IsConnnet);
        Assert.Equal((0, false, true), (ChangeScene.GetNowSceneIndex(), Lock(4).activeSelf, Lock(5).activeSelf));
        Assert.Equal(777, PlayerInfo.instance.playerData.playerGolds);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AForcedUpdateOpensTheDownloadDialogAndStopsTheBoot()
    {
        GameRestart.Run(true);
        // A non-empty forceUpdateUrl stops the boot at the update dialog: no map and no login.
        using (GameHost.StartServer(seed => seed.Replace("\"forceUpdateUrl\": \"\"", "\"forceUpdateUrl\": \"http://download.example/new.apk\"")))
        {
            GameHost.Boot();
        }
        Assert.Equal("发现新版本，请下载安装后再进入游戏", GameObject.Find("GameVersion(Clone)/Tip").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Map_Change"));
        Assert.False(PlayerInfo.instance.IsLogin);
        StringWriter printed = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the OpenURL line printed when DownloadButton is
        // tapped, then the previous writer is put back.
        Console.SetOut(printed);
        Program.Command("tap", "DownloadButton");
        Console.SetOut(console);
        Assert.Contains("OpenURL: http://download.example/new.apk", printed.ToString());
    }

    [Fact]
    public void LoggingOutClearsThePlayerAndSignsInAgain()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            GameHost.Boot();
            PlayerInfo.instance.playerData.playerGolds = 5;
            // Logout arrives as a native message; the player is cleared at once, and 120 frames
            // with the server let it sign in again.
            GameObject.Find("NativeManager").SendMessage("OnLogout", "");
            Assert.Equal((false, 0L, 0), (PlayerInfo.instance.IsLogin, PlayerInfo.instance.playerData.playerID, PlayerInfo.instance.playerData.playerGolds));
            Engine.Run(120);
        }
        Assert.Equal((true, 10001L, 1000), (PlayerInfo.instance.IsLogin, PlayerInfo.instance.playerData.playerID, PlayerInfo.instance.playerData.playerGolds));
        Assert.NotNull(ChangeScene.GetMainMapCell());
        Assert.Empty(Engine.Exceptions);
    }
}
