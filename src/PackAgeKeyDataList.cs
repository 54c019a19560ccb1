using UnityEngine;

/// <summary>
/// Finds the prefabs of the packages by key.
/// </summary>
public class PackAgeKeyDataList
{
    private static PackAgeKeyDataList _instance = null;

    public static PackAgeKeyDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PackAgeKeyDataList();
        }
        return _instance;
    }

    /// <summary>
    /// The pet look named in the avatar table (Prefabs/Pet/&lt;name&gt;).
    /// </summary>
    public GameObject GetPetPrefabsObjet(string petPrefab)
    {
        return Resources.Load("Prefabs/Pet/" + petPrefab) as GameObject;
    }
}
