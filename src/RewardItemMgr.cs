using System;
using UnityEngine;
using WelroTro.Data.Level;

/// <summary>
/// Shows the reward items of a won level.
/// </summary>
public class RewardItemMgr : MonoBehaviour
{
    public void InitRewards(int levelID, LevelScoreAndDropsData.RewardType rewardType, BattleLogic battleLogic)
    {
        throw new NotImplementedException();
    }
}
