using System;
using UnityEngine;

/// <summary>
/// Spawns the item and effect animations on the board.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public Transform mengHeiTransform;

    public SkeletonAnimation CreateRefreshTransform()
    {
        throw new NotImplementedException();
    }

    public SkeletonAnimation CreateHammerTransform(Block block)
    {
        throw new NotImplementedException();
    }

    public SkeletonAnimation CreateBreakShieldTransform()
    {
        throw new NotImplementedException();
    }

    public SkeletonAnimation CreateColorConvertTransform(Block block)
    {
        throw new NotImplementedException();
    }

    public void CreateBombCenterTransform(Block block)
    {
        throw new NotImplementedException();
    }
}
