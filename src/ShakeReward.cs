using System;
using UnityEngine;

/// <summary>
/// Reward popup of the shake-tree draw: the multiple and the reward won.
/// </summary>
public class ShakeReward : MonoBehaviour
{
    public void InitData(int multiple, int reward)
    {
        throw new NotImplementedException();
    }
}
