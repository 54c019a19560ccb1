/*
 * These tests play copy battles, stages numbered from 1001, through the map, the copy screen and
 * the stage dialog against a server. They check when the copy screen opens, that only the current
 * stage starts, and how wins, losses, rewards, progress and the reset work. Tap waits 60 frames
 * after each tap. WinOrLose decides the outcome before one longest-chain drag. A win sets every
 * monster to 10 HP. A loss sets levelMoves to 1, so the drag uses the only move. It then runs 300
 * frames so the result board has opened.
 */
using System.Linq;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;

public class CopyBattleTests
{
    static void Tap(string name)
    {
        Program.Command("tap", name);
        Engine.Run(60);
    }

    static void WinOrLose(bool win)
    {
        BattleLogic logic = BlockManager.GetBlockManager().battleLogic;
        if (win)
        {
            logic.battleMoster.mosterList.ForEach(m => m.mosterHP = 10);
        }
        else
        {
            logic.levelMoves = 1;
        }
        GameHost.Drag(GameHost.LongestChain());
        Engine.Run(300);
    }

    [Fact]
    public void CopyBattlesOpenAt35OnlyTheCurrentStageIsPlayedAndItsResultsAreRecordedAndReset()
    {
        GameRestart.Run(true);
        // With 34 levels passed, the copy button opens nothing. With 35 passed, it opens the copy
        // screen at stage 1001.
        using (GameHost.StartServer(GameHost.Passed(34)))
        {
            GameHost.Boot();
            Tap("functionButtons_4");
            Assert.Null(GameObject.Find("CopyBattle(Clone)"));
        }
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(35)))
        {
            GameHost.Boot();
            Tap("functionButtons_4");
            Assert.NotNull(GameObject.Find("CopyBattle(Clone)"));
            Assert.Equal(1001, CopyBattleManager.GetInstance().curLevel);
            // Stage2 is not the current stage, so tapping it must open no dialog.
            Tap("Stage2");
            Assert.Null(GameObject.Find("EnterCopyDialogPrefab(Clone)"));
            Tap("Stage1");
            Tap("EnterCopyDialogPrefab(Clone)/StartButton");
            // The battle runs as a copy level. The copy screen closes, and no props bar is shown.
            Assert.True(BlockManager.GetBlockManager().battleLogic.isCopyLevel);
            Assert.Null(GameObject.Find("CopyBattle(Clone)"));
            Assert.Null(GameObject.Find("Props"));

            WinOrLose(false);
            Tap("DuplicateLosePrefabs(Clone)/RetryButton");
            PlayerData player = PlayerInfo.instance.playerData;
            (int golds, int energy) = (player.playerGolds, player.playerRemainEnergy);
            WinOrLose(true);
            // The win moves the passed maximum to 1002.
            Assert.Equal(1002, LevelRecordDataList.GetInstance().GetCopyPassMaxLevel());
            // The server grants the stage's 200 gold and takes its energy once, when the retry spent it: the sync after the win keeps both.
            Assert.Equal((golds + 200, energy), (player.playerGolds, player.playerRemainEnergy));
            Tap("DuplicateWinPrefabs(Clone)/NextButton");
            // Next starts stage 1002 directly.
            Assert.Equal(1002, BlockManager.GetBlockManager().battleLogic.currentLevelData.levelManager.levelID);
            WinOrLose(false);
            Tap("DuplicateLosePrefabs(Clone)/BackButton");
            Assert.Null(GameObject.Find("DownScene"));
            // Back after losing must leave the battle and close both result boards. The current
            // stage stays 1002.
            Assert.Empty(Object.FindObjectsOfType<DuplicateLevelWin>().Concat<Component>(Object.FindObjectsOfType<DuplicateLevelLose>()));
            Assert.Equal(1002, CopyBattleManager.GetInstance().curLevel);

            Tap("ResetButton");
            Tap("infoTip2/OKButton");
            // Resetting with OK goes back to stage 1001 and uses up the refresh item, prop 20,
            // whose count drops to 0.
            Assert.Equal((1001, 0), (CopyBattleManager.GetInstance().curLevel, PropCkDataList.GetInstance().GetBuyNumber(20)));
            // A second reset without the item shows the no-item prompt after a single frame.
            Program.Command("tap", "ResetButton");
            Engine.Run(1);
            Assert.Equal("您没有刷新符", GameObject.Find("PromptInfoBg").GetComponent<UnityEngine.UI.Text>().text);
        }
    }

    [Fact]
    public void NextAfterTheLastCopyStageStartsNoBattleAndShowsTheCopyMap()
    {
        GameRestart.Run(true);
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        // The server's seed marks stages 1001 and 1002 as passed and sets the last login to
        // today's yyyy-MM-dd date, so Stage3 is the current stage.
        using (GameHost.StartServer(seed => GameHost.Passed(35)(seed).Replace("\"copyLevels\": []", "\"copyLevels\": [ { \"levelID\": 1001 }, { \"levelID\": 1002 } ]")
            .Replace("\"lastLoginDate\": \"\"", "\"lastLoginDate\": \"" + today + "\"")))
        {
            GameHost.Boot();
            Tap("functionButtons_4");
            Tap("Stage3");
            Tap("EnterCopyDialogPrefab(Clone)/StartButton");
            WinOrLose(true);
            // No stage follows this one, so Next must start no battle and must return to the copy
            // screen after 90 frames.
            Tap("DuplicateWinPrefabs(Clone)/NextButton");
            Engine.Run(90);
            Assert.Null(GameObject.Find("DownScene"));
            Assert.NotNull(GameObject.Find("CopyBattle(Clone)"));
        }
    }

    [Fact]
    public void TheCopyBattlesOpenedAgainFromTheMapCloseTheLoadingScreen()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(35)))
        {
            GameHost.Boot();
            Tap("functionButtons_4");
            // Reopening the copy screen after a trip to the map must not leave the loading screen
            // up.
            Tap("MapButton");
            Tap("functionButtons_4");
            Assert.NotNull(GameObject.Find("CopyBattle(Clone)"));
            Assert.Null(GameObject.Find("GameLoading"));
        }
    }
}
