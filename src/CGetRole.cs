/*
 * Pops up a panel for a newly obtained character. Init fills the attack value, skill text, skill
 * icon and name image from the character's data. It then places the pet's Spine prefab on its
 * pedestal image and shifts the hero animation by character id. OnClickOK moves the main guide
 * forward for certain ids and destroys the panel, so Init must have run first to set
 * showCharacterData.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using Spine;
using WelroTro;
public class CGetRole : MonoBehaviour
{
    /// <summary>
    /// 角色
    /// </summary>
    public Image Name;
    /// <summary>
    /// 攻击力
    /// </summary>
    public Text attack;
    /// <summary>
    /// 技能介绍
    /// </summary>
    public Text skillDes;
    /// <summary>
    /// 技能
    /// </summary>
    public PetSkillNumber skillScript;
    /// <summary>
    /// 泰子
    /// </summary>
    public Image taizi;
    private WelroTro.Data.PlayerData.PlayerCharacterData showCharacterData;
    public SkeletonAnimation animation;

	// Use this for initialization
	void Start () {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
	}

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="characterData"></param>
    /// <param name="sortOrder"></param>
    public void Init(PlayerCharacterData characterData,int sortOrder=0)
    {
        showCharacterData = characterData;
        // 主角数据
        CharacterAllData allData = new CharacterAllData(characterData);
        attack.text = allData.attack.ToString();
        CharacterSkillData charaSkilldata = CharacterSkillList.GetInstance().GetPetSkill(allData.basicData.skillType);
        skillDes.text = charaSkilldata.skillDesc;
        skillScript.InitSkillNumber(charaSkilldata.skillIcon);
        // The name sprite is loaded from Resources by the path "Texture/PetIcon/" plus the icon
        // name. SetNativeSize then resizes the image to that sprite.
        Name.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + allData.basicData.iconName);
        Name.SetNativeSize();
        CharacterAvatarData avatarDataChara = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(allData.basicData.id);
        CharacterAvatarData avatarData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(allData.basicData.avatarId);
        // The pet prefab comes from the avatar looked up by avatarId, not by the character id.
        GameObject petobject = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(avatarData.PetPrefab);
        Transform pettransform = GameObject.Instantiate(petobject.transform) as Transform;
        // Adds PetAnmitionNew only when the prefab lacks it, so an instance never gets two.
        if (pettransform.GetComponent<PetAnmitionNew>() == null)
        {
            pettransform.gameObject.AddComponent<PetAnmitionNew>();
        }
        // A sortOrder of 0, the default, keeps the prefab's own sorting order.
        if (sortOrder != 0)
        {
            pettransform.GetComponent<SkeletonAnimation>().renderer.sortingOrder = sortOrder;
        }
        taizi.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + allData.basicData.color + "_taizi");
        // Parenting under the pedestal makes the following local position and scale relative to
        // it.
        pettransform.parent = taizi.transform;
        pettransform.localPosition =new Vector3(0, 25, -12);
        pettransform.localScale = new Vector3(110, 110, 110);
        // Ids 0 and 1 get one height and ids 2, 3 and 7 another. Any other id keeps the
        // animation's existing position.
        if (characterData.id == 0 || characterData.id == 1)//这里需要判断是男主还是女主(男)
        {
            animation.transform.localPosition = new Vector3(0, 8, -3);
        }
        if (characterData.id == 2 || characterData.id == 3 || characterData.id == 7)//这里需要判断是男主还是女主（女）
        {
            animation.transform.localPosition = new Vector3(0, 72, -3);
        }
    }

    /// <summary>
    /// 销毁当前
    /// </summary>
    public void OnClickOK()
    {
        int guideStep = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (this.showCharacterData.id == 1)//小火龙获得
        {
            // Jumps only forward: if the guide is already past step 21 it is left untouched. The
            // same pattern holds for ids 3 and 2 below.
            if (guideStep <= 21)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 22);
            }
        }
        else if (this.showCharacterData.id == 3)//光狐
        {
            if (guideStep <= 33)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 34);
            }
        }
        else if (this.showCharacterData.id == 2)//暗夜
        {
            if (guideStep <= 47)
            {
                GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, 48);
            }
        }

        Destroy(gameObject);
    }
}
