using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Limits the board to the cells a tutorial step allows.
/// </summary>
public class BlockGuide : MonoBehaviour
{
    public bool isGuide;
    public List<Vector2> guideCells = new List<Vector2>();

    public bool BlockGuideEnable(Vector2 blockPos)
    {
        return !isGuide || guideCells.Contains(new Vector2((int)blockPos.x, (int)blockPos.y));
    }
}
