using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on/off switch; a tap flips it.
/// </summary>
public class UISwitch : MonoBehaviour, IPointerClickHandler
{
    public bool IsOn;

    public void OnPointerClick(PointerEventData eventData)
    {
        IsOn = !IsOn;
    }
}
