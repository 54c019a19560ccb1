/*
 * These tests play whole battles through the game's command and frame loop and check what
 * surrounds a battle: the pause dialog, what a restart costs in energy, buying five extra moves,
 * the fail and win boards, share rewards and pop-ups. Each test resets with GameRestart.Run(true)
 * and enters a level through GameHost. It then acts by tapping named objects or dragging chains,
 * and lets frames pass with Engine.Run before it asserts. Tests that need server answers run
 * inside GameHost.StartServer, and disposing it at the end of the using block ends that server.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class AroundBattleTests
{
    /// <summary>
    /// This is looked up again on every use, so after a restart it returns the BlockManager that
    /// exists then, not one held from an earlier battle.
    /// </summary>
    static BlockManager Board
    {
        get { return BlockManager.GetBlockManager(); }
    }

    /// <summary>
    /// After the tap command, 30 frames run so that the handler and any dialog or animation it
    /// starts have settled before the caller asserts.
    /// </summary>
    static void Tap(string name)
    {
        Program.Command("tap", name);
        Engine.Run(30);
    }

    // Links chains until the level's targets are met, then lets the leftover moves fly and the win board open.
    internal static MapLevelWin Win(BattleLogic logic)
    {
        // With every monster at 10 HP, any chain kills the monster it hits, so a few drags are
        // enough to reach the level's targets.
        foreach (BattleMosterData monster in logic.battleMoster.mosterList)
        {
            monster.mosterHP = 10;
        }
        // The loop stops as soon as targetComplete is set and makes at most five drags. The 120
        // frames after each drag let falls and monster deaths finish.
        for (int round = 0; round < 5 && !logic.targetComplete; round++)
        {
            GameHost.Drag(GameHost.LongestChain());
            Engine.Run(120);
        }
        // The 400 frames cover the leftover-move flights and the opening of the win board. Single
        // throws unless exactly one MapLevelWin exists.
        Engine.Run(400);
        return Object.FindObjectsOfType<MapLevelWin>().Single();
    }

    [Fact]
    public void ThePauseDialogGoesOnWithTheBackKeySavesTheSwitchesRestartsAndLeaves()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        Tap("PauseButton");
        // While the game is paused, the time scale is 0 and the pause button is disabled.
        Assert.Equal((0f, false), (Time.timeScale, logic.pauseButton.enabled));
        // A drag made while paused must be ignored: no round is used, and the first monster keeps
        // its 300 HP.
        GameHost.Drag(GameHost.LongestChain());
        Assert.Equal((0, 300), (Board.roundIndex, logic.battleMoster.mosterList[0].mosterHP));
        // Escape has to close the dialog and resume the game: the time scale goes back to 1 and
        // the pause button is enabled again.
        Program.Command("key", "Escape");
        Assert.Null(GameObject.Find("PauseDialog"));
        Assert.Equal((1f, true), (Time.timeScale, logic.pauseButton.enabled));

        Tap("PauseButton");
        // The music switch writes straight into player data, so the saved flag can be read here
        // without leaving the battle.
        Tap("PauseDialog/Music");
        Assert.False(PlayerInfo.instance.playerData.playerMusic);
        // Restart must build a new BattleLogic and spend the level's energy again, which leaves
        // 20.
        Tap("PauseDialog/RestartButton");
        Assert.NotSame(logic, Board.battleLogic);
        Assert.Equal(20, PlayerInfo.instance.playerData.playerRemainEnergy);

        // With 2 energy, less than a restart costs, the restart opens the energy board and the
        // battle stays as it is.
        PlayerInfo.instance.playerData.playerRemainEnergy = 2;
        Tap("PauseButton");
        Tap("PauseDialog/RestartButton");
        Assert.NotNull(GameObject.Find("EnergyBoard(Clone)"));
        // Back leaves the battle scene and shows the 3D map again.
        Tap("PauseDialog/BackButton");
        Assert.Null(GameObject.Find("DownScene"));
        Assert.True(MainMap_Change.changeInstance.Sences3D.activeSelf);
        // This counts the queued sync entries whose "type" is "level". Two are expected: one for
        // the first entry and one for the restart that went through. The refused restart adds
        // none.
        Assert.Equal(2, SynchronousDataManager.GetInstance().GetSynchronousData().Cast<System.Collections.Generic.Dictionary<string, object>>().Count(d => (string)d["type"] == "level"));
    }

    [Fact]
    public void WithInfiniteEnergyARestartSpendsNoEnergy()
    {
        GameRestart.Run(true);
        GameHost.EnterBattle(4);
        // With a positive infiniteEneryLeftTime and only 2 energy, the restart is expected to
        // leave the energy at 2.
        PlayerInfo.instance.playerData.infiniteEneryLeftTime = 3600;
        PlayerInfo.instance.playerData.playerRemainEnergy = 2;
        Tap("PauseButton");
        Tap("PauseDialog/RestartButton");
        Assert.Equal(2, PlayerInfo.instance.playerData.playerRemainEnergy);
    }

    [Fact]
    public void OutOfMovesFiveMoreMovesCostTwentyDiamondsOnTheServerOrTheFailBoardLeadsBack()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            BattleLogic logic = GameHost.EnterBattle(4);
            // With levelMoves at 1, this two-block drag uses the only move and brings up the
            // out-of-moves offer.
            logic.levelMoves = 1;
            GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
            int diamonds = PlayerInfo.instance.playerData.playerDiamonds;
            // Buying hides losterstart and adds five moves, counted as levelMoves minus
            // roundIndex. The server takes 20 diamonds.
            Tap("FiveStepButton");
            Assert.False(logic.losterstart.gameObject.activeSelf);
            Assert.Equal((5, diamonds - 20), (logic.levelMoves - Board.roundIndex, PlayerInfo.instance.playerData.playerDiamonds));

            // Exactly one move is left again. With 10 diamonds, fewer than the 20 it costs, the
            // five-moves button opens the VIP shop instead.
            logic.levelMoves = Board.roundIndex + 1;
            PlayerInfo.instance.playerData.playerDiamonds = 10;
            GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
            Tap("FiveStepButton");
            Assert.NotNull(GameObject.Find("VipShopMain(Clone)"));
            Tap("VipShopMain(Clone)/CloseButton");
            // Giving up must show exactly one BattleFail. Retry then leaves the battle for the
            // level dialog.
            Tap("GiveUpButton");
            Assert.Single(Object.FindObjectsOfType<BattleFail>());
            Tap("RetryButton");
            Assert.Null(GameObject.Find("DownScene"));
            Assert.NotNull(GameObject.Find("NewCheckpointDialogPrefabs2(Clone)"));
        }
    }

    [Fact]
    public void AFailedBuyOfFiveMovesEndsTheLoadingAndCanBeTriedAgain()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        // No server runs here, so the purchase request fails. The 50 diamonds are enough, so the
        // failure does not come from the balance.
        logic.levelMoves = 1;
        GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
        PlayerInfo.instance.playerData.playerDiamonds = 50;
        Tap("FiveStepButton");
        // After the failure the loading overlay must be gone, and _ShopButton must be true so the
        // button can be tapped again.
        Assert.Null(GameObject.Find("NetLoading"));
        Assert.True(logic.losterstart._ShopButton);
    }

    [Fact]
    public void TheWinBoardShowsTheStarsAndRewardsRecordsTheLevelAndGoesOn()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer())
        {
            BattleLogic logic = GameHost.EnterBattle(3);
            int diamonds = PlayerInfo.instance.playerData.playerDiamonds;
            MapLevelWin win = Win(logic);
            // The win board must show the level's name and three stars.
            Assert.Equal(("第3关", 3), (win.levelName.text, logic.levelStar));
            // The reward line shows five diamonds, and the balance rises by exactly that amount.
            Assert.Equal("钻石 x5", GameObject.Find("Rewards/Reward_12").GetComponent<Text>().text);
            Assert.Equal(diamonds + 5, PlayerInfo.instance.playerData.playerDiamonds);
            // The best record stored for level 3 holds the three stars.
            Assert.Equal(3, LevelRecordDataList.GetInstance().GetBestRecordDataByLevelID(3).LevelStar);
            // Character 1 comes with its story before level 5, not as a drop of level 3.
            Assert.Null(GameObject.Find("CGetRole(Clone)"));

            // Next leaves the battle and opens the level dialog already set to level 4.
            Tap("NextButton");
            Assert.Null(GameObject.Find("DownScene"));
            Assert.Equal("4", GameObject.Find("NewCheckpointDialogPrefabs2(Clone)").GetComponent<NewCheckpointDialog>().levelNumberText.text);
        }
    }

    [Fact]
    public void AWinOfTheNewestLevelOpensTheNextAndCloseGoesBackToTheMap()
    {
        GameRestart.Run(true);
        // After a fresh restart, level 1 is the newest open level, so winning it must raise the
        // highest open level to 2.
        BattleLogic logic = GameHost.EnterBattle(1);
        Win(logic);
        Assert.Equal(2, LevelRecordDataList.GetInstance().GetMaxOpenLevel());
        // The map lock at index 1 is hidden once the next level is open.
        Assert.False(ChangeScene.GetMainMapCell().mapButtonLock[1].activeSelf);
        Tap("CloseButton");
        Assert.Null(GameObject.Find("DownScene"));
        Assert.True(MainMap_Change.changeInstance.Sences3D.activeSelf);
    }

    [Fact]
    public void TakingFirstPlaceAmongFriendsOffersASharePaidOnceADayAndTheShowOffShareToo()
    {
        GameRestart.Run(true);
        // The seed passes through GameHost.Passed(4) before the server starts with it.
        using (GameHost.StartServer(GameHost.Passed(4)))
        {
            BattleLogic logic = GameHost.EnterBattle(5);
            // Before the win, the player's friend rank for this level is 2. The win should take
            // first place and show WinoneFirst.
            Assert.Equal(2, (int)PlayerInfo.instance.playerData.myLevelRankeObject.GetField("order").n);
            Win(logic);
            int golds = PlayerInfo.instance.playerData.playerGolds;
            // The first share pays 500 gold. A second share on the same day pays nothing, so the
            // balance stays at golds + 500.
            Tap("WinoneFirst(Clone)/ShareButton");
            Assert.Equal(golds + 500, PlayerInfo.instance.playerData.playerGolds);
            Tap("WinoneFirst(Clone)/ShareButton");
            Assert.Equal(golds + 500, PlayerInfo.instance.playerData.playerGolds);

            // The show-off share through the Weibo button pays its own 500 gold, on top of the
            // first share.
            Tap("ShowOffButton");
            Tap("displayPass(Clone)/WeiboButton");
            Assert.Equal(golds + 1000, PlayerInfo.instance.playerData.playerGolds);
        }
    }

    [Fact]
    public void AMonstersRewardPopUpsTheEnergyBoardAndAnAwardPanelShowTheirTextAndGo()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(5)))
        {
            BattleLogic logic = GameHost.EnterBattle(6);
            // At 10 HP, the first chain kills level 6's first monster, and its reward pop-up shows
            // a count of 3.
            logic.battleMoster.mosterList[0].mosterHP = 10;
            GameHost.Drag(GameHost.LongestChain());
            MosterReward reward = Object.FindObjectsOfType<MosterReward>().First();
            Assert.Equal("3", reward.rewardVirusNum.text);
            // 60 frames later the pop-up must have removed itself.
            Engine.Run(60);
            Assert.Empty(Object.FindObjectsOfType<MosterReward>());

            // With 2 energy the restart is refused, and the energy board shows its shortage tip.
            PlayerInfo.instance.playerData.playerRemainEnergy = 2;
            Tap("PauseButton");
            Tap("PauseDialog/RestartButton");
            Assert.Equal("体力不足，等体力恢复后再来吧", GameObject.Find("EnergyBoard(Clone)/Tip").GetComponent<Text>().text);
            Tap("EnergyBoard(Clone)/CloseButton");
            Assert.Null(GameObject.Find("EnergyBoard(Clone)"));

            // Back from the pause dialog goes to the map, and the activity center's sign item
            // opens an award panel listing 100 gold.
            Tap("PauseDialog/BackButton");
            Tap("ActivityButton");
            Tap("SignItem(Clone)/btn");
            Assert.Equal("金币 x100", GameObject.Find("CanvasChoose/AwardPanel/Award_11").GetComponent<Text>().text);
            // Tapping the panel closes only the panel. The activity center stays open.
            Tap("AwardPanel");
            Assert.Null(GameObject.Find("AwardPanel"));
            Assert.NotNull(GameObject.Find("ActivityCenter(Clone)"));
        }
    }
}
