using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pet skills in the battle; holds the battle pets.
/// </summary>
public class PetSkill : MonoBehaviour
{
    private static PetSkill _instance;
    public List<BattlePetData> petList = new List<BattlePetData>();

    void Awake()
    {
        _instance = this;
    }

    public static PetSkill GetInstance()
    {
        return _instance;
    }

    public BattlePetData GetBattlePetForColor(BlockColorType colorType)
    {
        return petList.Find(pet => pet.basicData.color == colorType.color);
    }
}
