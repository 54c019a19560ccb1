using UnityEngine;

/// <summary>
/// An on/off switch.
/// </summary>
public class UISwitch : MonoBehaviour
{
    public bool IsOn;
}
