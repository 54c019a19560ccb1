using System;
using UnityEngine;

/// <summary>
/// Plays a pet's Spine animations.
/// </summary>
public class PetAnmitionNew : MonoBehaviour
{
    public void PlayWinAnimation()
    {
        throw new NotImplementedException();
    }
}
