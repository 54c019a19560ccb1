using System;
using UnityEngine;

/// <summary>
/// Limits the board to the cells a tutorial step allows.
/// </summary>
public class BlockGuide : MonoBehaviour
{
    public bool isGuide;

    public bool BlockGuideEnable(Vector2 blockPos)
    {
        throw new NotImplementedException();
    }
}
