using UnityEngine;

/// <summary>
/// Special blocks on the board and their previews.
/// </summary>
public class SpecialBlockManager : MonoBehaviour
{
    public SpecialBombGrid specialBombGrid;

    /// <summary>
    /// Takes the previews of special effects off the board.
    /// </summary>
    public void ClearSpecials()
    {
        specialBombGrid.ClearShowTips();
    }
}
