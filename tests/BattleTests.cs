/*
 * These tests check the battle itself: the energy cost and board set-up on entry, which links are
 * allowed, shuffling, scoring and stars, shields, monster deaths and skills, the fighting pet,
 * winning, losing and the battle guide. Each test resets with GameRestart.Run(true), enters a
 * level through GameHost, and changes blocks, monsters or moves directly so that a given case
 * comes up. Drags and Engine.Run frames then drive the game, and the resulting state is read
 * through the helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// This is looked up again on every use, so it always reads the BlockManager of the current
    /// battle, including after a restart.
    /// </summary>
    static BlockManager Board
    {
        get { return BlockManager.GetBlockManager(); }
    }

    /// <summary>
    /// Moves left is the level's move count minus the rounds already played. For example,
    /// levelMoves 25 with roundIndex 1 gives 24.
    /// </summary>
    static int MovesLeft(BattleLogic logic)
    {
        return logic.levelMoves - logic.blockManager.roundIndex;
    }

    static IEnumerable<Block> Blocks(BlockData.BlockCategory category)
    {
        // Empty slots are skipped, because board cells can be null while blocks are being removed
        // and refilled.
        return Board.blocks.Where(b => b != null && b.blockData.category == category);
    }

    [Fact]
    public void EnteringALevelSpendsItsEnergyOnTheServerTooAndSetsUpTheBoardTheMovesAndTheMonsters()
    {
        GameRestart.Run(true);
        // One bought prop 7 is set before entry.
        PropCkDataList.GetInstance().SetBuyNum(7, 1);
        BattleLogic logic;
        using (GameHost.StartServer())
        {
            // The callback passed to EnterBattle taps Slot1 during entry, which uses up that prop.
            logic = GameHost.EnterBattle(4, -1, () => Program.Command("tap", "Slot1"));
        }

        // Entry leaves 25 energy, and the count for prop 7 drops to 0.
        Assert.Equal((25, 0), (PlayerInfo.instance.playerData.playerRemainEnergy, PropCkDataList.GetInstance().GetBuyNumber(7)));
        // Both move labels read 30, where other level-4 tests start from 25 moves left, so the
        // prop adds five moves.
        Assert.Equal(("30", "30"), (logic.numbtext1.text, logic.roundText.numText.text));
        // Level 4 starts with 56 colour blocks.
        Assert.Equal(56, Board.blocks.Count(b => b != null && b.blockData.ColorBlock()));
        List<BattleMosterData> monsters = logic.battleMoster.mosterList;
        // Level 4 has three monsters with 300, 800 and 900 HP. Only the second and third have
        // skills: tooth and mucus.
        Assert.Equal(new[] { 300, 800, 900 }, monsters.Select(m => m.mosterHP));
        Assert.Equal(new[] { BattleMosterData.MOSTERSKILL_TYPE.NONE, BattleMosterData.MOSTERSKILL_TYPE.TOOTH, BattleMosterData.MOSTERSKILL_TYPE.MUCUS }, monsters.Select(m => m.skillType));
        // Only the monster in front shows its HP bar.
        Assert.Equal((true, false), (monsters[0].showHPTrans.gameObject.activeSelf, monsters[1].showHPTrans.gameObject.activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithTooLittleEnergyTheEnergyBoardOpensInsteadOfTheBattle()
    {
        // Records for levels 1 to 3 (the loop runs while level < 4) open level 4 on the map.
        GameRestart.Run(true);
        for (int level = 1; level < 4; level++)
        {
            LevelRecordDataList.GetInstance().AddLevelBestRecordData(level, 2000, 3);
        }
        GameHost.Boot();
        GameHost.TapLevel(4);
        // Energy is set to 4, below what level 4 costs, after its dialog opens and before Start is
        // pressed.
        PlayerInfo.instance.playerData.playerRemainEnergy = 4;
        GameObject.Find("StartButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(30);
        // The battle scene must not load, an energy board appears, and no energy is spent.
        Assert.Null(GameObject.Find("DownScene"));
        Assert.NotNull(GameObject.Find("EnergyBoard(Clone)"));
        Assert.Equal(4, PlayerInfo.instance.playerData.playerRemainEnergy);
    }

    [Fact]
    public void ALinkOfOneColourIsPlayedAsAMoveAndOthersAreRefused()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        // first is the start of the longest chain. other is a block of a different category that
        // can still link to it by position.
        Vector2 start = GameHost.LongestChain()[0];
        Block first = Board.GetBlockOfPos((int)start.x, (int)start.y);
        Block other = Board.blocks.First(b => b.blockData.category != first.blockData.category && Board.LinkEnableBetweenTwoBlock(b, first));

        // A one-block drag and a mixed-colour drag must both be refused: no move used, no score
        // and no damage.
        GameHost.Drag(new Vector2(first.blockPosition_X, first.blockPosition_Y));
        GameHost.Drag(new Vector2(first.blockPosition_X, first.blockPosition_Y), new Vector2(other.blockPosition_X, other.blockPosition_Y));
        Assert.Equal((25, 0, 300), (MovesLeft(logic), logic.totalScore, logic.battleMoster.mosterList[0].mosterHP));

        // A valid four-block link costs one move and scores 4 × blockScore. It takes 4 ×
        // blockAttack HP from the first monster.
        Vector2[] chain = GameHost.LongestChain().Take(4).ToArray();
        GameHost.Drag(chain);
        Assert.Equal((24, 4 * Board.blockScore, 300 - 4 * Board.blockAttack), (MovesLeft(logic), logic.totalScore, logic.battleMoster.mosterList[0].mosterHP));
        Assert.Equal("24", logic.numbtext1.text);
        // After the move the board must be full again, with no null cell, and player input must be
        // back on.
        Assert.DoesNotContain(null, Board.blocks);
        Assert.True(Board.PlayerEventEnable);
    }

    [Fact]
    public void ABoardWithNoLinkLeftIsShuffledWhenThePlayersTurnComesBack()
    {
        GameRestart.Run(true);
        GameHost.EnterBattle(4);
        WelroTro.Data.Customs.ElementDataList elements = WelroTro.Data.Customs.ElementDataList.GetInstance();
        foreach (Block block in Board.blocks)
        {
            // Element IDs follow 1 + x%2 + 2·(y%2), which gives 1 at (0,0), 2 at (1,0), 3 at (0,1)
            // and 4 at (1,1). No cell matches any of its eight neighbours, so no link exists.
            block.SetBlockData(elements.GetBlockForElement(elements.GetElementForID(1 + block.blockPosition_X % 2 + 2 * (block.blockPosition_Y % 2))));
        }
        Assert.False(Board.blockShuffle.HasLink());
        // Ending the monsters' turn gives play back to the player, and the board finds no link and
        // shuffles.
        Board.MonsterSkillOver();
        Assert.True(Board.blockShuffle.HasLink());
        Assert.Equal(16, Blocks(BlockData.BlockCategory.BlockPurple).Count());
    }

    [Fact]
    public void ALongLinkScoresItsComboAndTheStarsFollowTheScore()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        // 1000 HP keeps the monster alive through the six-block link, so no kill score is added.
        logic.battleMoster.mosterList[0].mosterHP = 1000;
        // Every block in column 0, rows 0 to 5, is given the data of the first one to form a
        // straight six-block link.
        Block[] column = Enumerable.Range(0, 6).Select(y => Board.GetBlockOfPos(0, y)).ToArray();
        foreach (Block block in column)
        {
            block.SetBlockData(column[0].blockData);
        }
        GameHost.Drag(column.Select(b => new Vector2(b.blockPosition_X, b.blockPosition_Y)).ToArray());
        // Six blocks score with a multiplier of 2: 6 × blockScore × 2.
        Assert.Equal(6 * Board.blockScore * 2, logic.totalScore);

        // The progress value 2240/6000 means the link scored 240, so blockScore is 20 (6 × 20 ×
        // 2). Adding 2000 earns one star only.
        logic.AddSocre(2000, 1);
        Assert.Equal((1, 2240f / 6000), (logic.levelStar, logic.battlesencesaddress.starProgress.value));
        Assert.Equal((true, false), (logic.battlesencesaddress.stars[0].activeSelf, logic.battlesencesaddress.stars[1].activeSelf));
    }

    [Fact]
    public void AShieldOfTheLinksColourBlocksItsDamage()
    {
        GameRestart.Run(true);
        // The first monster of level 5 defends against red.
        BattleLogic logic = GameHost.EnterBattle(5);
        BattleMosterData shielded = logic.battleMoster.mosterList[0];
        Assert.Equal(BlockData.BlockCategory.BlockRed, shielded.GetDefenseType());
        Block red = Blocks(BlockData.BlockCategory.BlockRed).First();
        Block neighbour = Board.blocks.First(b => b != red && Board.LinkEnableBetweenTwoBlock(b, red));
        // A linkable neighbour is turned red so that a two-block red link exists.
        neighbour.SetBlockData(red.blockData);

        GameHost.Drag(new Vector2(red.blockPosition_X, red.blockPosition_Y), new Vector2(neighbour.blockPosition_X, neighbour.blockPosition_Y));
        // The red link does no damage: the HP stays 500 and the HP text shows the immune mark.
        Assert.Equal((500, "免"), (shielded.mosterHP, logic.battleMoster.attackHPAnimationManager.hpText.text));
        Block blue = Blocks(BlockData.BlockCategory.BlockBlue).First();
        neighbour = Board.blocks.First(b => b != blue && Board.LinkEnableBetweenTwoBlock(b, blue));
        // The same set-up in blue gets past the shield and takes 2 × blockAttack.
        neighbour.SetBlockData(blue.blockData);
        GameHost.Drag(new Vector2(blue.blockPosition_X, blue.blockPosition_Y), new Vector2(neighbour.blockPosition_X, neighbour.blockPosition_Y));
        Assert.Equal(500 - 2 * Board.blockAttack, shielded.mosterHP);
    }

    [Fact]
    public void AMonsterAtZeroHpDiesScoresGivesItsRewardsAndTheCameraMovesOn()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(6);
        BattleMosterData first = logic.battleMoster.mosterList[0];
        // At 50 HP, the longest chain is expected to kill the first monster of level 6.
        first.mosterHP = 50;
        GameHost.Drag(GameHost.LongestChain());
        // 150 frames let the death, the rewards and the camera move finish.
        Engine.Run(150);
        Assert.Equal(BattleMosterData.MOSTER_TYPE.DIE, first.mosterSurv);
        // The kill grants 5 germs and 3 viruses and adds at least 1000 score.
        Assert.Equal((5, 3), (logic.battleRewardGerms, logic.battleRewardVirus));
        Assert.True(logic.totalScore >= 1000);
        // The camera and the current monster move on to index 1, whose HP bar becomes visible.
        // Both input flags are on again.
        Assert.Equal(1, logic.mainCameras.currentMonsterIndex);
        Assert.Same(logic.battleMoster.mosterList[1], logic.battleMoster.GetBattleMoster());
        Assert.True(logic.battleMoster.mosterList[1].showHPTrans.gameObject.activeSelf);
        Assert.True(Board.EventEnable && Board.PlayerEventEnable);
    }

    [Fact]
    public void WhenItsCountdownEndsAToothMonsterThrowsTeethOntoTheBoardAndAMucusMonsterMucus()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(10);
        // Level 10's first monster counts down three player moves. Before each of them no
        // cannonball is on the board.
        for (int round = 0; round < 3; round++)
        {
            Assert.Empty(Blocks(BlockData.BlockCategory.BlockCannonball));
            GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
            Engine.Run(60);
        }
        // After the third move, two teeth land as cannonball blocks, and the countdown resets to
        // 3.
        Assert.Equal(2, Blocks(BlockData.BlockCategory.BlockCannonball).Count());
        Assert.Equal(3, logic.battleMoster.mosterList[0].skillMove);
        Assert.True(Board.PlayerEventEnable);

        // Level 7 runs the same three moves, and its monster leaves mucus on two blocks.
        GameRestart.Run(true);
        GameHost.EnterBattle(7);
        for (int round = 0; round < 3; round++)
        {
            GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
            Engine.Run(60);
        }
        Block[] covered = Board.blocks.Where(b => b.attachments.Count > 0).ToArray();
        Assert.Equal(2, covered.Length);
        Assert.All(covered, b => Assert.Equal(BlockAttachmentData.AttachmentCategory.BlockMucus, b.attachments[0].data.category));
        Assert.True(Board.PlayerEventEnable);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMucusSkillWithNoBlockToCoverEndsTheMonstersTurnAndCountsDownAgain()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(7);
        WelroTro.Data.Customs.ElementDataList elements = WelroTro.Data.Customs.ElementDataList.GetInstance();
        foreach (Block block in Board.blocks)
        {
            // Element 11 on every cell leaves no block that the mucus can cover.
            block.SetBlockData(elements.GetBlockForElement(elements.GetElementForID(11)));
        }
        BattleMosterData monster = logic.battleMoster.mosterList[0];
        // With the countdown at 0 and player input off, the skill starts at once. It must still
        // give input back and reset the countdown to 3.
        monster.skillMove = 0;
        Board.PlayerEventEnable = false;
        logic.battleMoster.MosterStartSkill(monster);
        Assert.Equal((true, 3), (Board.PlayerEventEnable, monster.skillMove));
    }

    [Fact]
    public void ABoardNumberShowsOnlyItsOwnDigitsAndKeepsThemForTheSortingOrder()
    {
        GameRestart.Run(true);
        BlockAttachmentNum num = new GameObject("num").AddComponent<BlockAttachmentNum>();
        num.numSprite = new GameObject("digit").AddComponent<SpriteRenderer>();
        // Showing 123 and then 45 leaves numSprite with one child, so the sprites from the longer
        // number are removed and do not pile up.
        num.ShowNum(123);
        num.ShowNum(45);
        Assert.Equal(1, num.numSprite.transform.childCount);
        num.ShowNum(45);
        // Calling ShowNum(45) again before SetSortingOrder(7) checks that the sorting order
        // reaches numSprite and all of its children.
        num.SetSortingOrder(7);
        Assert.All(num.numSprite.GetComponentsInChildren<SpriteRenderer>(), r => Assert.Equal(7, r.sortingOrder));
    }

    [Fact]
    public void AFightingCharacterStandsInTheBattleCastsItsSkillBlocksAndTakesTheWinPose()
    {
        GameRestart.Run(true);
        // Character 0 is created, marked as fighting and saved before entry, so the battle brings
        // it in as the only pet.
        PlayerInfo.instance.characterList.newOne(0);
        PlayerInfo.instance.characterList.getOneByID(0).isFighting = true;
        PlayerInfo.instance.characterList.saveData(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        BattlePetData pet = Assert.Single(PetSkill.GetInstance().petList);
        // The pet is found by the purple block colour.
        Assert.Same(pet, PetSkill.GetInstance().GetBattlePetForColor(new BlockColorType(BlockColorType.BLOCK_COLOR.PURPLE)));

        // Its skill turns exactly skillBlockNum purple blocks into blocks with the skill's image.
        logic.battlePet.RandomPetReleaseSkillByItem();
        Assert.Equal(pet.skillBlockNum, Board.blocks.Count(b => b.blockData.imageName == pet.skillData.skillEffect && b.blockData.category == BlockData.BlockCategory.BlockPurple));
        // The win pose switches the pet's skeleton animation to "Win".
        logic.battlePet.SetPetWin();
        Assert.Equal("Win", pet.skillTrans.GetComponent<SkeletonAnimation>().AnimationName);
    }

    [Fact]
    public void AllMonstersDownTheLeftoverMovesFlyAsRewardsAndTheWinBoardOpens()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(1);
        // At 10 HP, level 1's only monster dies to the first chain.
        logic.battleMoster.mosterList[0].mosterHP = 10;
        GameHost.Drag(GameHost.LongestChain());
        // The moves left and the score are read before the leftover moves are spent.
        int left = MovesLeft(logic);
        int score = logic.totalScore;
        Engine.Run(300);
        Assert.True(logic.targetComplete);
        Assert.Equal(0, MovesLeft(logic));
        // Each leftover move adds 5000 score; for example, 20 moves add 100000. The result is
        // three stars, one win board and player input off.
        Assert.Equal(score + left * 5000, logic.totalScore);
        Assert.Equal(3, logic.levelStar);
        Assert.Single(Object.FindObjectsOfType<MapLevelWin>());
        Assert.False(Board.PlayerEventEnable);
    }

    [Fact]
    public void OutOfMovesWithMonstersLeftTheCountdownEndsInOneFailBoard()
    {
        GameRestart.Run(true);
        BattleLogic logic = GameHost.EnterBattle(4);
        // With one move, a two-block link ends the moves while monsters remain. The countdown
        // board offers five moves, and input is blocked.
        logic.levelMoves = 1;
        GameHost.Drag(GameHost.LongestChain().Take(2).ToArray());
        Assert.True(logic.losterstart.gameObject.activeSelf);
        Assert.True(logic.startReadyAnimation.fiveStep.activeSelf);
        Assert.False(Board.PlayerEventEnable);
        // After 400 frames the countdown ends and exactly one fail board exists.
        Engine.Run(400);
        Assert.False(logic.losterstart.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<BattleFail>());
    }

    [Fact]
    public void OnTheGuideLevelsTheBattleGuideAllowsOnlyTheGuidedLinkThenGoesOn()
    {
        GameRestart.Run(true);
        // The second argument sets the guide step, so the level 4 battle guide starts.
        BattleLogic logic = GameHost.EnterBattle(4, (int)GuideDataManager.MainGuideStep.PlayedGuideLevel4);
        Assert.True(GuideDataManager.instance.isInGuide && Board.blockGuide.isGuide);
        Assert.NotNull(GameObject.Find("GuideBattle_3(Clone)"));

        // This link is not the guided one, so it is refused and no move is used.
        GameHost.Drag(new Vector2(2, 3), new Vector2(3, 3));
        Assert.Equal(25, MovesLeft(logic));
        // Two of the three guided cells: the link is played and the guide ends.
        GameHost.Drag(new Vector2(2, 2), new Vector2(3, 2));
        Assert.Equal((24, false), (MovesLeft(logic), Board.blockGuide.isGuide));
        // The confirm button is invoked directly, and a few frames let the guide close.
        GameObject.Find("GuideBattle_4(Clone)/SureButton").GetComponent<Button>().onClick.Invoke();
        Engine.Run(5);
        Assert.False(GuideDataManager.instance.isInGuide);
        Assert.Null(GameObject.Find("GuideBattle_4(Clone)"));
    }
}
