using UnityEngine;

/// <summary>
/// Pop-up box with one button.
/// </summary>
public class PublicPopUpBoxOneBtn : MonoBehaviour
{
    public delegate void Sure();
}
