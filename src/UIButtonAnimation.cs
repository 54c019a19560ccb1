using UnityEngine;

/// <summary>
/// Press animation of a button; buttonEnable locks the function button, animationEnable turns
/// the animation on.
/// </summary>
public class UIButtonAnimation : MonoBehaviour
{
    public bool animationEnable;
    public bool buttonEnable;
}
