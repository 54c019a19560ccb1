using UnityEngine;
using UnityEngine.UI;
using WelroTro.Character.LevelUp;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

/// <summary>
/// Detail screen of one character: icon and name, bio and skill, star-up and level-up, and the
/// choice of the character that fights for its colour.
/// </summary>
public class CharacterDetailInfo : MonoBehaviour
{
    public static CharacterDetailInfo Instance;

    public Image icon;
    public Text nameText;
    public GameObject fighting;
    public CharacterInfo characterInfo;
    public CharacterDetailStarUp characterDetailStarUp;
    public CharacterLevelUpBoard characterLevelUpBoard;

    private int roleID;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The level-up board opens with the detail, so the tutorial goes on from opening it (ClickCharacterDetailUpID0,
    /// ClickCharacterLevelUpID0) to its level-up button (ClickLevelUpSureID0) and to the close button
    /// (ClickLevelUpBackID0), which closes the detail too (ClickCharactercloseID0).
    /// </summary>
    void Start()
    {
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, characterLevelUpBoard.transform.Find("LevelUpButton").gameObject,
            GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickLevelUpSureID0);
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, transform.Find("CloseButton").gameObject,
            GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickLevelUpBackID0);
        SkipGuideStep(GuideDataManager.MainGuideStep.ClickCharacterDetailUpID0, GuideDataManager.MainGuideStep.ClickLevelUpSureID0);
    }

    void OnDestroy()
    {
        SkipGuideStep(GuideDataManager.MainGuideStep.ClickCharactercloseID0, GuideDataManager.MainGuideStep.ClickCharacterBackMap);
    }

    void SkipGuideStep(GuideDataManager.MainGuideStep from, GuideDataManager.MainGuideStep to)
    {
        if (GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide) == (int)from)
        {
            GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, (int)to);
        }
    }

    public void Init(CharacterInListPanel item)
    {
        roleID = item.basicData.id;
        characterLevelUpBoard.characterInListPanel = item;
        InitData();
    }

    /// <summary>
    /// Shows the character as the player has it now, and the list again.
    /// </summary>
    public void InitData()
    {
        CharacterAllData data = new CharacterAllData(PlayerInfo.instance.characterList.getOneByID(roleID));
        icon.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + data.basicData.iconName);
        nameText.text = data.basicData.name;
        fighting.SetActive(data.playerCharacterData.isFighting);
        characterInfo.Init(roleID);
        characterLevelUpBoard.init(data);
        CharacterListPanel.instance.RefreshList();
    }

    public void OnClickFight()
    {
        LinesGameHttpByPhp.GetInstance().ChooseRoleByPHP(roleID, new CommandDelegateGameCallBack(FightCallBack));
        NetLoading.GetInstance().ShowLoading();
    }

    /// <summary>
    /// One character of a colour fights: the chosen one replaces the others of its colour.
    /// </summary>
    void FightCallBack(bool isSuccess)
    {
        NetLoading.GetInstance().EndLoading();
        if (!isSuccess)
        {
            return;
        }
        foreach (CharacterBasicData basic in CharacterBasicList.instance.getListByColor(CharacterBasicList.instance.getOneById(roleID).color))
        {
            PlayerCharacterData owned = PlayerInfo.instance.characterList.getOneByID(basic.id);
            if (owned != null)
            {
                owned.isFighting = basic.id == roleID;
            }
        }
        InitData();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
