using System;
using UnityEngine;

/// <summary>
/// The monster shield animation.
/// </summary>
public class ShieldAnimation : MonoBehaviour
{
    public void SkeletionAnimationPlayerAnimation()
    {
        throw new NotImplementedException();
    }
}
