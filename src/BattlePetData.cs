using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.CharacterData;

/// <summary>
/// A pet in the battle and its attacks in flight.
/// </summary>
public class BattlePetData
{
    public List<Transform> attackList = new List<Transform>();
    public Transform skillTrans;
    public CharacterBasicData basicData;
    public CharacterSkillData skillData;
    public int skillBlockNum;

    public void ClearAttackList()
    {
        attackList.Clear();
    }

    public PetAnmitionNew GetPetAnmitionr()
    {
        return skillTrans.GetComponent<PetAnmitionNew>();
    }
}
