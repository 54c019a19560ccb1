using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill icon of a pet, shown either as the icon itself or on its background.
/// </summary>
public class PetSkillNumber : MonoBehaviour
{
    public Image skill;
    public Image skillBG;

    public void InitSkillNumber(string skillIcon)
    {
        throw new NotImplementedException();
    }
}
