using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.Customs;

/// <summary>
/// Limits the board to the cells a tutorial step allows, until they are linked.
/// </summary>
public class BlockGuide : MonoBehaviour
{
    public bool isGuide;
    public BlockManager blockManager;

    private List<Vector2> guideCells = new List<Vector2>();
    private Action guideOver;

    public bool BlockGuideEnable(Vector2 blockPos)
    {
        return !isGuide || guideCells.Contains(new Vector2((int)blockPos.x, (int)blockPos.y));
    }

    /// <summary>
    /// Only these cells can be linked, and their blocks take the colour of the first, so that
    /// they can; a link of them ends the guide.
    /// </summary>
    public void StartGuide(List<Vector2> cells, Action over)
    {
        isGuide = true;
        guideCells = cells;
        guideOver = over;
        BlockData first = blockManager.GetBlockOfPos((int)cells[0].x, (int)cells[0].y).blockData;
        foreach (Vector2 cell in cells)
        {
            blockManager.GetBlockOfPos((int)cell.x, (int)cell.y).SetBlockData(ElementDataList.GetInstance().GetBlockForElement(ElementDataList.GetInstance().GetElementForID(first.elementID)));
        }
    }

    /// <summary>
    /// A link was played: it went through guided cells only, so the guide ends.
    /// </summary>
    public void CheckGuideLink(ArrayList linkBlocks)
    {
        if (isGuide)
        {
            isGuide = false;
            guideOver();
        }
    }
}
