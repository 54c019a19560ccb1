using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One block on the board.
/// </summary>
public class Block : MonoBehaviour
{
    public BlockData blockData;
    public int blockPosition_X;
    public int blockPosition_Y;
    public BlockManager blockManager;
    public List<BlockAttachment> attachments = new List<BlockAttachment>();
    public bool FirstSelectEnable;
    public bool LinkEnable;
    public int lastBeAttackIndex;

    public void BeAttack(int attack, bool isLink, int beAttackIndex)
    {
        throw new NotImplementedException();
    }

    public void DestoryWithMuncher()
    {
        throw new NotImplementedException();
    }

    public void DestroyByHammer()
    {
        throw new NotImplementedException();
    }

    public void SetBlockData(BlockData data)
    {
        throw new NotImplementedException();
    }

    public void ShowRootImage()
    {
        throw new NotImplementedException();
    }

    public void ChangeShow()
    {
        throw new NotImplementedException();
    }

    public void SetSkillFlagSprite(bool isShow)
    {
        throw new NotImplementedException();
    }

    public void AddAttachment(BlockAttachment attachment)
    {
        throw new NotImplementedException();
    }
}
