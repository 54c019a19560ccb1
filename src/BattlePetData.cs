using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pet in the battle and its attacks in flight.
/// </summary>
public class BattlePetData
{
    public List<Transform> attackList = new List<Transform>();
    public Transform skillTrans;

    public void ClearAttackList()
    {
        attackList.Clear();
    }

    public PetAnmitionNew GetPetAnmitionr()
    {
        throw new NotImplementedException();
    }
}
