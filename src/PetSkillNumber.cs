using UnityEngine;
using UnityEngine.UI;
using WelroTro;

/// <summary>
/// Skill icon of a pet, shown on its background.
/// </summary>
public class PetSkillNumber : MonoBehaviour
{
    public Image skill;
    public Image skillBG;

    public void InitSkillNumber(string skillIcon)
    {
        skill.sprite = WelrotroSprite.LoadSprite(skillIcon, "PublicTexture");
        skillBG.gameObject.SetActive(true);
    }
}
