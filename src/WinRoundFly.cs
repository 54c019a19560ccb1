using System;
using UnityEngine;

/// <summary>
/// One leftover-move reward flying to a block after a win.
/// </summary>
public class WinRoundFly : MonoBehaviour
{
    public delegate void FlyDelegate();

    public FlyDelegate delFly;

    public void SetFlyInfo(Block targetBlock, Vector3 rootPos, int flyIndex)
    {
        throw new NotImplementedException();
    }
}
