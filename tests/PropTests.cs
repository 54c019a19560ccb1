/*
 * Tests battle items through the UI: the entry dialog's slots before a battle, and the item bar
 * during one. Colours turns the board into one string of block image names, with a dot for an
 * empty cell, so that any change to the board can be caught. Counts are set up through
 * PropCkDataList. The tests then check that each use lowers the count by one and queues a sync
 * entry. Items bought during battle are paid on the server, and a player short of diamonds gets
 * nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Short access to the battle board, through the static getter it is read from.
    /// </summary>
    static BlockManager Board
    {
        get { return BlockManager.GetBlockManager(); }
    }

    static void Tap(string name, int frames = 60)
    {
        Program.Command("tap", name);
        Engine.Run(frames);
    }

    static string Colours()
    {
        return string.Concat(Board.blocks.Select(b => b == null ? "." : b.blockData.imageName));
    }

    [Fact]
    public void TheEntryDialogsSlotsShowWhenTheyOpenBuyAMissingItemAndTakeItIntoTheBattleOnce()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(9)))
        {
            // The callback runs in the entry dialog before the battle starts, and EnterBattle
            // returns the battle's logic once the battle has started.
            BattleLogic logic = GameHost.EnterBattle(10, -1, () =>
            {
                Tap("Slot3");
                Assert.NotNull(GameObject.Find("XinxiTCK(Clone)"));
                // While the info dialog is open, its slot button is disabled, so the dialog cannot
                // be opened twice.
                Assert.False(GameObject.Find("Slot3").GetComponent<Button>().interactable);
                Tap("XinxiTCK(Clone)/Btn");
                Assert.Null(GameObject.Find("XinxiTCK(Clone)"));
                Assert.True(GameObject.Find("Slot3").GetComponent<Button>().interactable);

                Tap("Slot1");
                Tap("BuyBroweProp(Clone)/SureBtn");
                Tap("Slot2");
                Assert.Null(GameObject.Find("BuyBroweProp(Clone)"));
                Assert.Equal(30, PlayerInfo.instance.playerData.playerDiamonds);
                // The bought item is taken into the battle as the single pre-battle entry with ID
                // 7.
                Assert.Equal(7, Assert.Single(BattlePreDataManager.Instance.GetBattlePreList()).ItemId);
            });
            // The entry item is applied once: the battle starts with five more moves than the
            // level's own move count.
            Assert.Equal(logic.currentLevelData.levelManager.levelMoves + 5, logic.levelMoves);
        }
    }

    [Fact]
    public void EachItemOfTheBarDoesItsWorkAndIsCountedAndAnItemAboveTheMaxLevelIsLocked()
    {
        GameRestart.Run(true);
        for (int id = 1; id <= 6; id++)
        {
            PropCkDataList.GetInstance().SetBuyNum(id, 2);
        }
        BattleLogic logic = GameHost.EnterBattle(13);
        // Prop6 is missing from the bar in level 13, because it is locked above this level.
        Assert.Null(GameObject.Find("Prop6"));

        Tap("Prop1");
        Assert.Equal("破防锤", GameObject.Find("PropsInfo").GetComponent<PropsInfo>().Name.text);
        Tap("PropsInfo/useButton");
        // The shield breaker clears the monster's defence type.
        Assert.Equal(BlockData.BlockCategory.BlockNone, logic.battleMoster.GetDefenseType());

        string before = Colours();
        Tap("Prop3");
        Tap("PropsInfo/useButton");
        Assert.NotEqual(before, Colours());

        Tap("Prop5");
        Tap("PropsInfo/useButton");
        // Prop5 marks exactly one block on the board as changeColor.
        Assert.Single(Board.blocks, b => b.blockData.changeColor);

        Tap("Prop2");
        Block target = Board.itemSelectBlock;
        Tap("PropsInfo/useButton");
        // Prop2 removes the block that was selected for it when the item was tapped.
        Assert.DoesNotContain(target, Board.blocks);

        // Each of the four items used was set to 2, so each one drops to 1, and Prop6 is left
        // untouched.
        Assert.All(new[] { 1, 2, 3, 5 }, id => Assert.Equal(1, PropCkDataList.GetInstance().GetBuyNumber(id)));
        // After the items are used, the board takes player input again and items can still be
        // used.
        Assert.True(Board.PlayerEventEnable && BattleItemLogic.CanUseItem);
        // One sync entry of type "prop" is queued for each of the four uses.
        Assert.Equal(4, SynchronousDataManager.GetInstance().GetSynchronousData().Cast<System.Collections.Generic.Dictionary<string, object>>().Count(d => (string)d["type"] == "prop"));
    }

    [Fact]
    public void TheShieldBreakerIsRefusedAndKeptWhenTheMonsterHasNoShield()
    {
        GameRestart.Run(true);
        PropCkDataList.GetInstance().SetBuyNum(1, 1);
        GameHost.EnterBattle(10);
        Tap("Prop1");
        Tap("PropsInfo/useButton", 1);
        Assert.Equal("没有免疫怪技能,无需使用！", GameObject.Find("PromptInfoBg").GetComponent<Text>().text);
        // The refused use leaves the count at 1 and clears the board's selected block.
        Assert.Equal((1, null), (PropCkDataList.GetInstance().GetBuyNumber(1), Board.itemSelectBlock));
    }

    [Fact]
    public void PepperDoublesTheNextLinksDamageAsManyTimesAsItsValue()
    {
        GameRestart.Run(true);
        PropCkDataList.GetInstance().SetBuyNum(6, 1);
        BattleLogic logic = GameHost.EnterBattle(14);
        Tap("Prop6");
        Tap("PropsInfo/useButton");
        Assert.Equal(3, BattleItemLogic.GetInstance().damgeDouble);
        BattleMosterData monster = logic.battleMoster.mosterList[0];
        int hp = monster.mosterHP;
        Vector2[] chain = GameHost.LongestChain().Take(2).ToArray();
        GameHost.Drag(chain);
        // Two blocks took 4 × blockAttack, and the counter fell from 3 to 2, so each link uses up
        // one doubling.
        Assert.Equal((hp - 4 * Board.blockAttack, 2), (monster.mosterHP, BattleItemLogic.GetInstance().damgeDouble));
    }

    [Fact]
    public void AnItemBoughtInBattleIsPaidOnTheServerAndUsedAndTooFewDiamondsBuyNothing()
    {
        GameRestart.Run(true);
        using (GameHost.StartServer(GameHost.Passed(9)))
        {
            GameHost.EnterBattle(10);
            Tap("Prop2");
            // Tapping an item with a count of 0 opens the buy dialog. A successful buy opens the
            // item's info dialog straight away.
            Tap("BuyBattleItem(Clone)/BuyButton");
            Assert.Equal(20, PlayerInfo.instance.playerData.playerDiamonds);
            Assert.NotNull(GameObject.Find("PropsInfo"));
            Tap("PropsInfo/useButton");
            Assert.Equal(0, PropCkDataList.GetInstance().GetBuyNumber(2));

            PlayerInfo.instance.playerData.playerDiamonds = 10;
            Tap("Prop1");
            Tap("BuyBattleItem(Clone)/BuyButton", 1);
            Assert.Equal("钻石不足", GameObject.Find("PromptInfoBg").GetComponent<Text>().text);
            Assert.Equal((10, 0), (PlayerInfo.instance.playerData.playerDiamonds, PropCkDataList.GetInstance().GetBuyNumber(1)));
            // Booting again reloads the data, and the count of 2 stays 0, so the bought item was
            // used and not kept.
            GameHost.Boot();
            Assert.Equal(0, PropCkDataList.GetInstance().GetBuyNumber(2));
        }
    }
}
