using UnityEngine;

/// <summary>
/// Shows the pets of the battle.
/// </summary>
public class PetManagerShow : MonoBehaviour
{
    public bool clickShow;
}
