using UnityEngine;

/// <summary>
/// Result board of a lost copy level.
/// </summary>
public class DuplicateLevelLose : MonoBehaviour
{
    public BattleLogic battlelogic;
}
