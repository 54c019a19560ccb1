using UnityEngine;

/// <summary>
/// Marks a board cell that a bomb will hit.
/// </summary>
public class GridBombTip : MonoBehaviour
{
    public int x;
    public int y;
}
