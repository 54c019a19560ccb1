/*
 * Holds the list of level target kinds; the component itself has no behaviour.
 */
using UnityEngine;

/// <summary>
/// One level target.
/// </summary>
public class LevelTarget : MonoBehaviour
{
    public enum TargetType
    {
        TargetMonster,
        TargetBlue,
        TargetRed,
        TargetYellow,
        TargetPurple,
        TargetGreen,
        TargetBox,
        TargetDiamond,
        TargetBomb
    }
}
