using System;
using UnityEngine;

/// <summary>
/// Detail screen of one character.
/// </summary>
public class CharacterDetailInfo : MonoBehaviour
{
    public static CharacterDetailInfo Instance;

    void Awake()
    {
        Instance = this;
    }

    public void InitData()
    {
        throw new NotImplementedException();
    }
}
