using System;
using System.Collections;
using UnityEngine;
using WelroTro.Data.PlayerData;

/// <summary>
/// The battle board: blocks, links, drops and items on the board.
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

    void Awake()
    {
        _blockManager = this;
    }

    public static BlockManager GetBlockManager()
    {
        return _blockManager;
    }

    public void AddLinkBlocks(Vector2 blockPos, bool isSmartLink)
    {
        throw new NotImplementedException();
    }

    public void CheckBlocksLink()
    {
        throw new NotImplementedException();
    }

    public bool LinkBlocksEmpty()
    {
        throw new NotImplementedException();
    }

    public bool LinkEnableBetweenTwoBlock(Block block1, Block block2)
    {
        throw new NotImplementedException();
    }

    public void LinkOver()
    {
        throw new NotImplementedException();
    }

    public Block GetBlockOfPos(int x, int y)
    {
        throw new NotImplementedException();
    }

    public void CheckItemUsing(bool isUsing, Action useItemCallBack, PropData propData)
    {
        throw new NotImplementedException();
    }

    public IEnumerator DelayShuff(float time)
    {
        throw new NotImplementedException();
    }

    public void DropBlocks()
    {
        throw new NotImplementedException();
    }

    public void RemoveBlockFormMap(int x, int y)
    {
        throw new NotImplementedException();
    }

    public void MonsterSkillOver()
    {
        throw new NotImplementedException();
    }

    public void ResetBlockShowcolos()
    {
        throw new NotImplementedException();
    }

    public void ResetBlockShowcolos1()
    {
        throw new NotImplementedException();
    }

    public void SetDataWithCamereMoveOver()
    {
        throw new NotImplementedException();
    }

    public void WinBom2()
    {
        throw new NotImplementedException();
    }

    public void RandomSelectBlockToUseItem()
    {
        throw new NotImplementedException();
    }

    public void ConfirmReleaseItem()
    {
        throw new NotImplementedException();
    }

    public void DelegeFlagTOUseItemBlock()
    {
        throw new NotImplementedException();
    }
}
