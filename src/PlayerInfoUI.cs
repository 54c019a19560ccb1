using UnityEngine;

/// <summary>
/// The player's info bar on the main map.
/// </summary>
public class PlayerInfoUI : MonoBehaviour
{
    public void VisibleInfoShow()
    {
        gameObject.SetActive(true);
    }
}
