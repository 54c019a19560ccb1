using System;
using UnityEngine;

/// <summary>
/// Battle start and moves-left animations.
/// </summary>
public class BattleStartReadyAnimation : MonoBehaviour
{
    public void LeaveFiveStepAnimation()
    {
        throw new NotImplementedException();
    }

    public void LeaveTenStepAnimation()
    {
        throw new NotImplementedException();
    }
}
