using UnityEngine;

/// <summary>
/// Plays a pet's Spine animations.
/// </summary>
public class PetAnmitionNew : MonoBehaviour
{
    public void PlayWinAnimation()
    {
        SkeletonAnimation animation = GetComponent<SkeletonAnimation>();
        animation.loop = true;
        animation.AnimationName = "Win";
    }
}
