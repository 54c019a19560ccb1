using UnityEngine;

/// <summary>
/// Result board of a lost level.
/// </summary>
public class BattleFail : MonoBehaviour
{
    public BattleLogic battleLogic;
}
