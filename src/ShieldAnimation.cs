using UnityEngine;

/// <summary>
/// The shield flash when a monster's shield takes a hit.
/// </summary>
public class ShieldAnimation : MonoBehaviour
{
    public SkeletonAnimation skeleton;

    public void PlayShieldAnimation()
    {
        gameObject.SetActive(true);
        skeleton.state.SetAnimation(0, "animation", false);
    }
}
