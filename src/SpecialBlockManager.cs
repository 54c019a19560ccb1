using System;
using UnityEngine;

/// <summary>
/// Special blocks on the board and their previews.
/// </summary>
public class SpecialBlockManager : MonoBehaviour
{
    public SpecialBombGrid specialBombGrid;

    public void ClearSpecials()
    {
        throw new NotImplementedException();
    }
}
