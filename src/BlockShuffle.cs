/*
 * Rearranges the board on request. Shuff collects every colour block and its data, permutes the
 * data among those same blocks, and repeats while HasLink finds no linkable pair. When an item
 * triggered the shuffle, it then hands control back to the item logic. Both methods read the board
 * through blockManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shuffles the board and shows link hints.
/// </summary>
public class BlockShuffle : MonoBehaviour
{
    /// <summary>
    /// Set for the whole of Shuff and cleared when it returns.
    /// </summary>
    public bool isShuffBlocks;
    public bool isNotice;
    public BlockManager blockManager;

    /// <summary>
    /// Deals the colour blocks' data out again over their cells until a link can be made; the
    /// refresh item ends there.
    /// </summary>
    public void Shuff(bool useItem)
    {
        isShuffBlocks = true;
        // Only non-null colour blocks take part and other blocks keep their data, so the shuffle
        // only permutes data already on the board and the count of each colour stays the same.
        List<Block> colorBlocks = new List<Block>();
        List<BlockData> datas = new List<BlockData>();
        foreach (Block block in blockManager.blocks)
        {
            if (block != null && block.blockData.ColorBlock())
            {
                colorBlocks.Add(block);
                datas.Add(block.blockData);
            }
        }
        // The tries == 0 clause forces at least one shuffle even when a link already exists; after
        // that the loop repeats only while no link is found, and it stops after 100 shuffles
        // whether or not one was found.
        for (int tries = 0; tries < 100 && (tries == 0 || !HasLink()); tries++)
        {
            // Fisher–Yates: Random.Range with int bounds excludes the maximum, so j lies in 0..i;
            // with three data items index 2 swaps with one of 0..2, then index 1 with one of 0..1.
            for (int i = datas.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                BlockData data = datas[i];
                datas[i] = datas[j];
                datas[j] = data;
            }
            for (int i = 0; i < colorBlocks.Count; i++)
            {
                colorBlocks[i].SetBlockData(datas[i]);
            }
        }
        isShuffBlocks = false;
        // Only an item-triggered shuffle ends the item's use and lets items be used again.
        if (useItem)
        {
            blockManager.battleItem.UsingItemLogciOver();
            BattleItemLogic.CanUseItem = true;
        }
    }

    /// <summary>
    /// Two neighbouring blocks that can link.
    /// </summary>
    public bool HasLink()
    {
        // Only blocks that can be selected first start a search, and each looks at its 3 by 3
        // neighbourhood, diagonals included.
        foreach (Block block in blockManager.blocks)
        {
            if (block == null || !block.FirstSelectEnable)
            {
                continue;
            }
            // For a block at (4, 4) this tries x and y from 3 to 5; the other != block test skips
            // the block itself.
            for (int x = block.blockPosition_X - 1; x <= block.blockPosition_X + 1; x++)
            {
                for (int y = block.blockPosition_Y - 1; y <= block.blockPosition_Y + 1; y++)
                {
                    Block other = blockManager.GetBlockOfPos(x, y);
                    // A pair links when the neighbour can be linked and either both share a
                    // category or one of them has changeColor.
                    if (other != null && other != block && other.LinkEnable &&
                        (other.blockData.category == block.blockData.category || other.blockData.changeColor || block.blockData.changeColor))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
