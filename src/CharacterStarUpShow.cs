using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.CharacterData;

/// <summary>
/// Effect shown after a character gains a star: its name, stars and the skill of the new star.
/// </summary>
public class CharacterStarUpShow : MonoBehaviour
{
    public Text nameText;
    public Text starText;
    public Text skillText;

    public void Init(CharacterAllData data)
    {
        nameText.text = data.basicData.name;
        starText.text = data.playerCharacterData.starLevel + "/" + data.basicData.maxStar;
        skillText.text = CharacterSkillList.GetInstance().GetPetSkill(CharacterBasicList.instance.getSkillIDById(data.id, data.playerCharacterData.starLevel)).skillName;
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
