using UnityEngine;

/// <summary>
/// Keeps objects alive across scene loads.
/// </summary>
public static class DontDestroyManager
{
    public static void AddDontDestroy(GameObject obj)
    {
        Object.DontDestroyOnLoad(obj);
    }
}
