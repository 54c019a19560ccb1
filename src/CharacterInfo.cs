/*
 * Shows a character's description and skill by role id. It then moves the skill icon left by half
 * the visible skill widget's preferred width plus half the description's preferred width.
 */
using UnityEngine;
using WelroTro.Data;
using WelroTro.Data.CharacterData;
using UnityEngine.UI;


public class CharacterInfo : MonoBehaviour {

	public Text info;
	public Text skillDes;
	public Text skillName;

	public PetSkillNumber skillScript;

	// Use this for initialization
	void Start () {
	
	}

	public void Init(int roleID) {
		CharacterBasicData basicData = CharacterBasicList.instance.getOneById (roleID);		
	
		info.text = basicData.Resume;
	
		// The skill comes from basicData.skillType, not from a star-based lookup.
		CharacterSkillData skillData = CharacterSkillList.GetInstance().GetPetSkill(basicData.skillType);
		skillName.text = skillData.skillName;
		skillDes.text = skillData.skillDesc;
		skillScript.InitSkillNumber(skillData.skillIcon);

		float widthAll = 0f;
		// The width comes from whichever widget InitSkillNumber left active: the skill text if
		// shown, otherwise its background. For example, widths 40 and 200 move the icon to x =
		// -120.
		if (skillScript.skill.gameObject.activeSelf) {
			widthAll = skillScript.skill.preferredWidth/2;
		} else {
			widthAll = skillScript.skillBG.preferredWidth/2;
		}

		widthAll += skillDes.preferredWidth / 2;


		Vector3 posi = skillScript.transform.localPosition;
		skillScript.transform.localPosition = new Vector3(-widthAll, posi.y, posi.z);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
