using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.Customs;

/// <summary>
/// Builds the board of the level and counts its blocks by category.
/// </summary>
public class MapLoader : MonoBehaviour
{
    /// <summary>
    /// The colour elements new blocks are drawn from (Element_Data.csv).
    /// </summary>
    public int[] colorElements = { 1, 2, 3, 4, 5 };
    public BlockManager blockManager;

    private Dictionary<BlockData.BlockCategory, int> categoryNums = new Dictionary<BlockData.BlockCategory, int>();

    /// <summary>
    /// A board of the level's size, centred on the board parent, filled with colour blocks.
    /// </summary>
    public void LoadMap()
    {
        BlockEvent blockEvent = blockManager.blockEvent;
        Vector3 half = new Vector3(BattleLogic.MAP_SIZE_X * LinesDefine.BLOCK_SIZE / 2, BattleLogic.MAP_SIZE_Y * LinesDefine.BLOCK_SIZE / 2, 0);
        blockEvent.beginPosTransForm.localPosition = -half;
        blockEvent.EndPosTransForm.localPosition = half;
        blockEvent.CheckBlockSize();
        blockManager.blocks = new Block[BattleLogic.MAP_SIZE_X * BattleLogic.MAP_SIZE_Y];
        for (int y = 0; y < BattleLogic.MAP_SIZE_Y; y++)
        {
            for (int x = 0; x < BattleLogic.MAP_SIZE_X; x++)
            {
                CreateBlock(x, y);
            }
        }
    }

    /// <summary>
    /// A new colour block on an empty cell.
    /// </summary>
    public Block CreateBlock(int x, int y)
    {
        GameObject blockObject = new GameObject("Block");
        blockObject.AddComponent<SpriteRenderer>();
        blockObject.transform.SetParent(blockManager.blocksParent, false);
        Block block = blockObject.AddComponent<Block>();
        block.blockManager = blockManager;
        block.blockPosition_X = x;
        block.blockPosition_Y = y;
        ElementDataList elements = ElementDataList.GetInstance();
        block.SetBlockData(elements.GetBlockForElement(elements.GetElementForID(colorElements[Random.Range(0, colorElements.Length)])));
        block.ChangeShow();
        blockManager.blocks[BattleLogic.GetIndex(x, y)] = block;
        int num;
        categoryNums.TryGetValue(block.blockData.category, out num);
        categoryNums[block.blockData.category] = num + 1;
        return block;
    }

    public void ChangeNowCategoryNum(Block block)
    {
        int num;
        categoryNums.TryGetValue(block.blockData.category, out num);
        categoryNums[block.blockData.category] = num - 1;
    }
}
