using System.Collections;
using UnityEngine;

/// <summary>
/// Bomb blasts on the board: the tips of the cells a blast hits (the 3x3 around its centre) and
/// the timed bombs; when the last bomb has gone off, the blast's damage hits the monster.
/// </summary>
public class SpecialBombGrid : MonoBehaviour
{
    public GridBombTip[] tips = new GridBombTip[0];
    public BlockManager blockManager;

    private float lastBombTime;

    public void CreateBombTipOnBlock(Block block, BlockSpecial special, bool isUse)
    {
        ClearShowTips();
        ArrayList cells = new ArrayList();
        for (int y = block.blockPosition_Y - 1; y <= block.blockPosition_Y + 1; y++)
        {
            for (int x = block.blockPosition_X - 1; x <= block.blockPosition_X + 1; x++)
            {
                if (blockManager.GetBlockOfPos(x, y) == null)
                {
                    continue;
                }
                GridBombTip tip = new GameObject("GridBombTip").AddComponent<GridBombTip>();
                tip.transform.SetParent(blockManager.blocksParent, false);
                tip.transform.localPosition = blockManager.blockEvent.GetPositionOfBlockPosition(new Vector2(x, y));
                tip.x = x;
                tip.y = y;
                cells.Add(tip);
            }
        }
        tips = (GridBombTip[])cells.ToArray(typeof(GridBombTip));
    }

    /// <summary>
    /// A bomb that goes off on its cell after the delay: the block goes, scores and adds its damage.
    /// </summary>
    public void AddBombOnMapPos(int x, int y, float delayTime, bool isLink, bool isItem)
    {
        lastBombTime = Mathf.Max(lastBombTime, delayTime);
        StartCoroutine(Bomb(x, y, delayTime, blockManager.attackIndex));
    }

    IEnumerator Bomb(int x, int y, float delayTime, int attackIndex)
    {
        yield return new WaitForSeconds(delayTime);
        Block block = blockManager.GetBlockOfPos(x, y);
        if (block != null)
        {
            blockManager.ATK_SUM += blockManager.blockAttack;
            blockManager.battleLogic.AddSocre(blockManager.blockScore, 1);
            blockManager.battleItem.SubTargetNum(block);
            block.BeAttack(1, false, attackIndex);
        }
    }

    public void ClearShowTips()
    {
        foreach (GridBombTip tip in tips)
        {
            Destroy(tip.gameObject);
        }
        tips = new GridBombTip[0];
    }

    /// <summary>
    /// The blast is set: once its last bomb has gone off, its damage hits the monster.
    /// </summary>
    public void UpDataBombTime()
    {
        StartCoroutine(BlastOver(lastBombTime));
        lastBombTime = 0;
    }

    IEnumerator BlastOver(float time)
    {
        yield return new WaitForSeconds(time);
        blockManager.battleLogic.battleMoster.AttackHP(blockManager.ATK_SUM, BlockData.BlockCategory.BlockNone);
    }
}
