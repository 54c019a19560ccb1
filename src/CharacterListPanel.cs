using System;
using UnityEngine;
using WelroTro.Character.LevelUp;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

/// <summary>
/// List of the player's characters; holds the star-up effect prefab. A tap on a character opens its
/// detail under LevelUpCanvas.
/// </summary>
public class CharacterListPanel : MonoBehaviour
{
    public static CharacterListPanel instance;

    public GameObject CharacterStarUpShow;
    public CharacterInListPanel characterInListPanel;
    public Transform listParent;
    public CharacterDetailInfo characterDetailInfo;
    public Transform levelUpCanvas;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The player's characters, colour by colour in table order. Character 0 and the close button are the
    /// tutorial's targets of the steps that open its detail and go back to the map.
    /// </summary>
    void Start()
    {
        foreach (BlockColorType.BLOCK_COLOR color in Enum.GetValues(typeof(BlockColorType.BLOCK_COLOR)))
        {
            foreach (CharacterBasicData basic in CharacterBasicList.instance.getListByColor(color))
            {
                if (PlayerInfo.instance.characterList.getOneByID(basic.id) != null)
                {
                    CharacterInListPanel item = Instantiate(characterInListPanel) as CharacterInListPanel;
                    item.init(basic, listParent);
                }
            }
        }
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, listParent.Find("Character_0").gameObject,
            GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickCharacterID0);
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, transform.Find("CloseButton").gameObject,
            GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickCharacterBackMap);
    }

    /// <summary>
    /// Shows each character's level, stars and fighting state again.
    /// </summary>
    public void RefreshList()
    {
        foreach (CharacterInListPanel item in listParent.GetComponentsInChildren<CharacterInListPanel>())
        {
            item.init(item.basicData, listParent);
        }
    }

    public void OpenDetail(CharacterInListPanel item)
    {
        CharacterDetailInfo detail = Instantiate(characterDetailInfo) as CharacterDetailInfo;
        detail.transform.SetParent(levelUpCanvas, false);
        detail.Init(item);
    }

    public void OnClickClose()
    {
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        Destroy(gameObject);
    }
}
