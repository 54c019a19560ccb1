using System;
using UnityEngine;

/// <summary>
/// The map character's animations.
/// </summary>
public class MarukoAnimation : MonoBehaviour
{
    public delegate void AnimationOver();

    public void StartMarukoGotoBattle(AnimationOver callBack)
    {
        throw new NotImplementedException();
    }
}
