using System;
using UnityEngine;

/// <summary>
/// Shuffles the board and shows link hints.
/// </summary>
public class BlockShuffle : MonoBehaviour
{
    public bool isShuffBlocks;
    public bool isNotice;

    public void Shuff(bool useItem)
    {
        throw new NotImplementedException();
    }
}
