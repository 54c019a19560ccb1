using System;
using System.Collections;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// The battle board: blocks, links, drops and items on the board.
/// A round: the player links blocks of one colour (AddLinkBlocks), LinkOver removes them, scores
/// them and hits the monster, the board drops and refills, BattleLogic counts the move, and the
/// monster may cast its skill; MonsterSkillOver hands the board back to the player.
/// </summary>
public class BlockManager : MonoBehaviour
{
    private static BlockManager _blockManager;

    public BattleItemLogic battleItem;
    public BattleLogic battleLogic;
    public BlockEvent blockEvent;
    public Transform blocksParent;
    public Block[] blocks;
    public ArrayList linkBlocks = new ArrayList();
    public BlockData.BlockCategory linkCategory;
    public int roundIndex;
    public int ATK_SUM;
    public int attackIndex;
    public Block itemSelectBlock;
    public bool isSmartLink;
    public bool EventEnable;
    public bool PlayerEventEnable;
    public bool PlayerEventEnable_UI;
    public bool hasLink;
    public bool enablNoticeBlocks;
    public bool itemFlag;
    public bool DropingBlocks;
    public BlockShuffle blockShuffle;
    public BlockBlackMask blackMask;
    public ComboUI comboUI;
    public BlockGuide blockGuide;
    public MapLoader mapLoader;
    public ParticleManager particleManager;
    public SpecialBlockManager specialBlockManager;

    /// <summary>
    /// Damage and score of one linked block.
    /// </summary>
    public int blockAttack = 50;
    public int blockScore = 20;

    private Action useItemCallBack;
    private PropData useItemData;

    void Awake()
    {
        _blockManager = this;
    }

    void Start()
    {
        mapLoader.LoadMap();
        battleLogic.battleMoster.InitMosterData();
        EventEnable = true;
        PlayerEventEnable = true;
        PlayerEventEnable_UI = true;
        battleLogic.StartPlayReadyGoAnimation();
    }

    public static BlockManager GetBlockManager()
    {
        return _blockManager;
    }

    /// <summary>
    /// The finger reached a cell: it joins the link, or the link steps back when it is the block
    /// before the last one. With an item armed, the cell is the item's target instead.
    /// </summary>
    public void AddLinkBlocks(Vector2 blockPos, bool isSmartLink)
    {
        if (!PlayerEventEnable || !EventEnable || !PlayerEventEnable_UI)
        {
            return;
        }
        Block block = GetBlockOfPos((int)blockPos.x, (int)blockPos.y);
        if (block == null)
        {
            return;
        }
        if (useItemData != null)
        {
            SelectItemBlock(block);
            return;
        }
        if (linkBlocks.Count > 1 && linkBlocks[linkBlocks.Count - 2] == block)
        {
            linkBlocks.RemoveAt(linkBlocks.Count - 1);
        }
        else if (!linkBlocks.Contains(block) && blockEvent.CanLink(blockPos))
        {
            linkBlocks.Add(block);
        }
        else
        {
            return;
        }
        this.isSmartLink = isSmartLink;
        CheckBlocksLink();
    }

    /// <summary>
    /// The link's colour (a colour-changing block takes the colour of the others), the combo it
    /// reaches and the damage it would deal, shown on the monster before the finger is lifted.
    /// </summary>
    public void CheckBlocksLink()
    {
        linkCategory = BlockData.BlockCategory.BlockNone;
        foreach (Block block in linkBlocks)
        {
            BlockData.BlockCategory category = block.blockData.LinkCategory == BlockData.BlockCategory.BlockNone ? block.blockData.category : block.blockData.LinkCategory;
            if (linkCategory == BlockData.BlockCategory.BlockNone || linkCategory == BlockData.BlockCategory.BlockColorChange)
            {
                linkCategory = category;
            }
        }
        int count = linkBlocks.Count;
        comboUI.NowShowIndex = count >= LinesDefine.COMBO_LEVEL_3 ? 3 : count >= LinesDefine.COMBO_LEVEL_2 ? 2 : count >= LinesDefine.COMBO_LEVEL_1 ? 1 : 0;
        if (count > 1)
        {
            blockEvent.ShowTishi();
            battleLogic.battleMoster.ReadyAttackHP(count * blockAttack, linkCategory);
        }
        else
        {
            battleLogic.battleMoster.ReloadHPShow();
        }
    }

    public bool LinkBlocksEmpty()
    {
        return linkBlocks.Count == 0;
    }

    /// <summary>
    /// Neighbours, diagonals included.
    /// </summary>
    public bool LinkEnableBetweenTwoBlock(Block block1, Block block2)
    {
        int dx = Mathf.Abs(block1.blockPosition_X - block2.blockPosition_X);
        int dy = Mathf.Abs(block1.blockPosition_Y - block2.blockPosition_Y);
        return block1 != block2 && dx <= 1 && dy <= 1;
    }

    /// <summary>
    /// The finger is lifted: a link of one block is dropped, a longer one is played as a round.
    /// </summary>
    public void LinkOver()
    {
        if (linkBlocks.Count < 2)
        {
            linkBlocks.Clear();
            comboUI.NowShowIndex = 0;
            if (battleLogic.battleMoster.mosterList != null)
            {
                battleLogic.battleMoster.ReloadHPShow();
            }
            return;
        }
        PlayerEventEnable = false;
        roundIndex++;
        hasLink = true;
        attackIndex++;
        ATK_SUM = 0;
        battleLogic.battleMoster.ResetMosterState();
        battleLogic.CaculateComboCount(linkBlocks.Count);
        foreach (Block block in linkBlocks)
        {
            ATK_SUM += blockAttack;
            battleLogic.AddSocre(blockScore);
            HitSideBlocks(block);
            if (block.attachments.Count == 0)
            {
                battleItem.SubTargetNum(block);
            }
            block.BeAttack(1, true, attackIndex);
        }
        if (battleItem.damgeDouble > 0)
        {
            ATK_SUM *= 2;
        }
        battleLogic.battleMoster.AttackHP(ATK_SUM, linkCategory);
        battleItem.MinusDamageDouble();
        blockGuide.CheckGuideLink(linkBlocks);
        linkBlocks.Clear();
        comboUI.NowShowIndex = 0;
        DropBlocks();
        battleLogic.RoundOver();
        if (battleLogic.targetComplete || battleLogic.levelMoves <= roundIndex)
        {
            return;
        }
        // The first call after the hit only arms the monster, unless the hit killed it.
        if (!battleLogic.battleMoster.MonsterUnderAttackOver() && !battleLogic.battleMoster.mosterSkillOver_)
        {
            battleLogic.battleMoster.MonsterUnderAttackOver();
        }
    }

    /// <summary>
    /// Blocks that cannot be linked (teeth, munchers, boxes) go when a link passes beside them.
    /// </summary>
    private void HitSideBlocks(Block block)
    {
        for (int x = block.blockPosition_X - 1; x <= block.blockPosition_X + 1; x++)
        {
            for (int y = block.blockPosition_Y - 1; y <= block.blockPosition_Y + 1; y++)
            {
                Block side = GetBlockOfPos(x, y);
                if (side != null && (x == block.blockPosition_X || y == block.blockPosition_Y) && !side.FirstSelectEnable)
                {
                    battleItem.SubTargetNum(side);
                    side.BeAttack(1, false, attackIndex);
                }
            }
        }
    }

    public Block GetBlockOfPos(int x, int y)
    {
        int index = BattleLogic.GetIndex(x, y);
        if (index < 0 || x >= BattleLogic.MAP_SIZE_X || blocks == null)
        {
            return null;
        }
        return blocks[index];
    }

    /// <summary>
    /// Arms (or disarms) an item that needs a target block; the callback counts the item once it
    /// is released on its target.
    /// </summary>
    public void CheckItemUsing(bool isUsing, Action useItemCallBack, PropData propData)
    {
        this.useItemCallBack = isUsing ? useItemCallBack : null;
        useItemData = isUsing ? propData : null;
        itemFlag = isUsing;
        if (!isUsing)
        {
            SelectItemBlock(null);
        }
    }

    /// <summary>
    /// After an item has changed the board: a shuffle if no link is left, then the board and the
    /// items are the player's again.
    /// </summary>
    public IEnumerator DelayShuff(float time)
    {
        yield return new WaitForSeconds(time);
        if (!blockShuffle.HasLink())
        {
            blockShuffle.Shuff(false);
        }
        PlayerEventEnable = true;
        BattleItemLogic.CanUseItem = true;
    }

    /// <summary>
    /// Blocks fall into the empty cells below them and new blocks fill the top; an item that
    /// took blocks (the hammer) ends there.
    /// </summary>
    public void DropBlocks()
    {
        if (battleItem.UsingItem)
        {
            battleItem.UsingItemLogciOver();
            BattleItemLogic.CanUseItem = true;
        }
        for (int x = 0; x < BattleLogic.MAP_SIZE_X; x++)
        {
            int y = 0;
            for (int from = 0; from < BattleLogic.MAP_SIZE_Y; from++)
            {
                Block block = GetBlockOfPos(x, from);
                if (block == null)
                {
                    continue;
                }
                blocks[BattleLogic.GetIndex(x, from)] = null;
                blocks[BattleLogic.GetIndex(x, y)] = block;
                block.blockPosition_Y = y++;
                block.ChangeShow();
            }
            for (; y < BattleLogic.MAP_SIZE_Y; y++)
            {
                mapLoader.CreateBlock(x, y);
            }
        }
    }

    public void RemoveBlockFormMap(int x, int y)
    {
        Block block = GetBlockOfPos(x, y);
        if (block != null)
        {
            blocks[BattleLogic.GetIndex(x, y)] = null;
        }
    }

    /// <summary>
    /// The monster's turn is over: the player's turn starts, on a shuffled board when no link is
    /// left.
    /// </summary>
    public void MonsterSkillOver()
    {
        if (!blockShuffle.HasLink())
        {
            blockShuffle.Shuff(false);
        }
        PlayerEventEnable = true;
    }

    /// <summary>
    /// The camera has reached the next monster: the board is lit and takes input again.
    /// </summary>
    public void ResetBlockShowcolos()
    {
        EventEnable = true;
    }

    /// <summary>
    /// The camera moves on: the board is dimmed and takes no input.
    /// </summary>
    public void DimBlockShowcolos()
    {
        EventEnable = false;
    }

    /// <summary>
    /// As ResetBlockShowcolos, for players who dim the screen with the black mask.
    /// </summary>
    public void SetDataWithCamereMoveOver()
    {
        blackMask.ChangeShowHidden(false);
        EventEnable = true;
    }

    /// <summary>
    /// Leftover moves as bombs: every colour block left goes off and scores.
    /// </summary>
    public void WinBom2()
    {
        attackIndex++;
        foreach (Block block in blocks)
        {
            if (block != null && block.blockData.ColorBlock())
            {
                battleLogic.AddStepSocre(blockScore);
                block.BeAttack(1, false, attackIndex);
            }
        }
        DropBlocks();
    }

    public void RandomSelectBlockToUseItem()
    {
        ArrayList colorBlocks = new ArrayList();
        foreach (Block block in blocks)
        {
            if (block != null && block.blockData.ColorBlock())
            {
                colorBlocks.Add(block);
            }
        }
        SelectItemBlock(colorBlocks.Count > 0 ? (Block)colorBlocks[UnityEngine.Random.Range(0, colorBlocks.Count)] : null);
    }

    /// <summary>
    /// The armed item goes off on its target: 1 breaks the monster's shield, 2 is the hammer, 5
    /// the rainbow.
    /// </summary>
    public void ConfirmReleaseItem()
    {
        Block block = itemSelectBlock;
        PropData data = useItemData;
        Action callBack = useItemCallBack;
        CheckItemUsing(false, null, null);
        if (data.Item_Skill_ID == 1)
        {
            battleItem.ActiveCutItemForBrokeDefeneSkill();
        }
        else if (data.Item_Skill_ID == LinesDefine.ITEM_SKILL_CUT)
        {
            battleItem.ActiveCutItem(block, data);
        }
        else if (data.Item_Skill_ID == 5)
        {
            battleItem.UseCaiHongSkillItem(block, data);
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    public void DelegeFlagTOUseItemBlock()
    {
        CheckItemUsing(false, null, null);
    }

    private void SelectItemBlock(Block block)
    {
        if (itemSelectBlock != null)
        {
            itemSelectBlock.SetSkillFlagSprite(false);
        }
        itemSelectBlock = block;
        if (block != null)
        {
            block.SetSkillFlagSprite(true);
        }
    }
}
