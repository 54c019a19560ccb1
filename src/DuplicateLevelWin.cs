using UnityEngine;

/// <summary>
/// Result board of a won copy level.
/// </summary>
public class DuplicateLevelWin : MonoBehaviour
{
    public BattleLogic battlelogic;
}
