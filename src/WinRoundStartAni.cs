using System.Collections;
using UnityEngine;

/// <summary>
/// Before the leftover moves fly as rewards: a short pause, then the flights start from the moves
/// counter.
/// </summary>
public class WinRoundStartAni : MonoBehaviour
{
    public BattleLogic battleLogic;
    public float delayTime = 0.5f;

    public void AddFlyDelay()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(delayTime);
        battleLogic.GetWinFlyRootPos();
        battleLogic.CreateWinFlyReward();
    }
}
