using System;
using UnityEngine;
using WelroTro.Data.CharacterData;

/// <summary>
/// Effect shown after a character gains a star.
/// </summary>
public class CharacterStarUpShow : MonoBehaviour
{
    public void Init(CharacterAllData data)
    {
        throw new NotImplementedException();
    }
}
