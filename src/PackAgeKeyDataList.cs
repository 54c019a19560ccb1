using System;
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

    public GameObject GetPetPrefabsObjet(string petPrefab)
    {
        throw new NotImplementedException();
    }
}
