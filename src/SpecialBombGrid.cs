using System;
using UnityEngine;

/// <summary>
/// Bomb blasts on the board: the tips of the cells hit and the timed bombs.
/// </summary>
public class SpecialBombGrid : MonoBehaviour
{
    public GridBombTip[] tips;

    public void CreateBombTipOnBlock(Block block, BlockSpecial special, bool isUse)
    {
        throw new NotImplementedException();
    }

    public void AddBombOnMapPos(int x, int y, float delayTime, bool isLink, bool isItem)
    {
        throw new NotImplementedException();
    }

    public void ClearShowTips()
    {
        throw new NotImplementedException();
    }

    public void UpDataBombTime()
    {
        throw new NotImplementedException();
    }
}
