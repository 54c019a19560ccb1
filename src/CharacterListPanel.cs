using UnityEngine;

/// <summary>
/// List of the player's characters; holds the star-up effect prefab.
/// </summary>
public class CharacterListPanel : MonoBehaviour
{
    public static CharacterListPanel instance;

    public GameObject CharacterStarUpShow;

    void Awake()
    {
        instance = this;
    }
}
