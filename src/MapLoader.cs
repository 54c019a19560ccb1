using System;
using UnityEngine;

/// <summary>
/// Builds the board of the level and counts its blocks by category.
/// </summary>
public class MapLoader : MonoBehaviour
{
    public void ChangeNowCategoryNum(Block block)
    {
        throw new NotImplementedException();
    }
}
