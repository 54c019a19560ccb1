using UnityEngine;

/// <summary>
/// The folding box of function buttons on the main map.
/// </summary>
public class MainMapBoxAnimation : MonoBehaviour
{
    public GameObject[] buttons;

    /// <summary>
    /// Unfolds the box: its buttons show.
    /// </summary>
    public void ShowButtons()
    {
        foreach (GameObject button in buttons)
        {
            button.SetActive(true);
        }
    }
}
