/*
 * A board block that takes hits from links and from passing links, and leaves the grid when struck
 * with nothing on it. Attachments form a stack: the last one added sits on top and takes each hit
 * until its health is gone. BlockManager owns the grid and calls BeAttack, SetBlockData and
 * ChangeShow on the block.
 */
using System.Collections.Generic;
using UnityEngine;
using WelroTro;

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
    /// <summary>
    /// The index of the last attack taken, so a block hit twice in one attack (once linked and once
    /// beside the link) counts once.
    /// </summary>
    public int lastBeAttackIndex;

    /// <summary>
    /// A hit of the attack with this index (each counts once): the top attachment takes it, else the
    /// block leaves the board.
    /// </summary>
    public void BeAttack(int attack, bool isLink, int beAttackIndex)
    {
        // attackIndex is raised before each attack, so the first attack is 1 and a new block's
        // default 0 never matches it.
        if (beAttackIndex == lastBeAttackIndex)
        {
            return;
        }
        lastBeAttackIndex = beAttackIndex;
        if (attachments.Count > 0)
        {
            BlockAttachment top = attachments[attachments.Count - 1];
            // With the attack of 1 that links deal, mucus of strength 2 drops to 1, stays on the
            // block and is redrawn.
            top.data.healthValue -= attack;
            if (top.data.healthValue > 0)
            {
                top.SetAttachmentData(top.data, false);
                return;
            }
            // At zero or below, only the attachment goes; the block itself survives this hit.
            attachments.Remove(top);
            Destroy(top.gameObject);
            return;
        }
        // The grid slot is cleared first so that DropBlocks sees the cell as empty and refills it.
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
        Destroy(gameObject);
    }

    public void DestoryWithMuncher()
    {
        blockManager.RemoveBlockFormMap(blockPosition_X, blockPosition_Y);
        Destroy(gameObject);
    }

    public void DestroyByHammer()
    {
        Destroy(gameObject);
    }

    public void SetBlockData(BlockData data)
    {
        blockData = data;
        data.CheckData(this, blockManager);
        ShowRootImage();
    }

    public void ShowRootImage()
    {
        GetComponent<SpriteRenderer>().sprite = WelrotroSprite.LoadSprite(blockData.imageName, "Blocks");
    }

    /// <summary>
    /// Puts the block and its attachments on its cell.
    /// </summary>
    public void ChangeShow()
    {
        transform.localPosition = blockManager.blockEvent.GetPositionOfBlockPosition(new Vector2(blockPosition_X, blockPosition_Y));
        foreach (BlockAttachment attachment in attachments)
        {
            // Passing false keeps the local values, and the zero position then stacks every
            // attachment on the block's centre.
            attachment.transform.SetParent(transform, false);
            attachment.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The mark of a block that a pet skill made.
    /// </summary>
    public void SetSkillFlagSprite(bool isShow)
    {
        Transform flag = transform.Find("SkillFlag");
        if (flag == null)
        {
            // The flag object is made on first use and reused after that.
            flag = new GameObject("SkillFlag").transform;
            flag.gameObject.AddComponent<SpriteRenderer>().sprite = WelrotroSprite.LoadSprite("SkillFlag", "Blocks");
            flag.SetParent(transform, false);
        }
        flag.gameObject.SetActive(isShow);
    }

    public void AddAttachment(BlockAttachment attachment)
    {
        attachments.Add(attachment);
        ChangeShow();
    }
}
