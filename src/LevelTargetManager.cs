using System;
using UnityEngine;

/// <summary>
/// The level targets and how many of each are left.
/// </summary>
public class LevelTargetManager : MonoBehaviour
{
    public void SubTargetNum(LevelTarget.TargetType type, int num = 1)
    {
        throw new NotImplementedException();
    }
}
