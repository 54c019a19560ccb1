using System;
using UnityEngine;

/// <summary>
/// The pets fighting in the battle.
/// </summary>
public class BattlePet : MonoBehaviour
{
    public void SetPetWin()
    {
        throw new NotImplementedException();
    }

    public bool SkillPropVec(Vector2 pos, PublicPopUpBoxOneBtn.Sure failCallBack)
    {
        throw new NotImplementedException();
    }

    public void RandomPetReleaseSkillByItem()
    {
        throw new NotImplementedException();
    }
}
