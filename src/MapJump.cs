/*
 * Shows the player's pet in two places. On Start it looks up the character with ID 0 and its
 * avatar data, clones that avatar's pet prefab under the image object, and makes sure the clone
 * has a PetAnmitionNew component; if either lookup returns null, it stops without showing
 * anything. Map shows the MAP object and hides this one. Huanzhuang replaces the pet held in
 * petShow with a fresh clone of nowFlowwerData's prefab under petPositionObj, and does this only
 * when nowFlowwerData is set.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;


public class MapJump : MonoBehaviour
{
    public GameObject MAP;
    public GameObject Buttonlist;
    public GameObject image;

    private CharacterAvatarData nowFlowwerData;
    [HideInInspector]
    public GameObject petShow;
    public RectTransform petPositionObj;
    [HideInInspector]
    public CharacterAllData showData;
    [HideInInspector]
    /// <summary> 花花的装扮物品对象 </summary>
    public GameObject avatarObj;
    public GameObject Home;

    public BlockOver Maptostake;
    public GameObject MaptoStakeStart;
    private int maxFlowwerIndex;
    [HideInInspector]
    public CharacterAllData nowData;


    // Use this for initialization
    void Start()
    {
        PlayerCharacterData playerCharacter = PlayerInfo.instance.characterList.getOneByID(0);
        if (playerCharacter == null)
            return;
        CharacterAvatarData flowwerData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(playerCharacter.avatarID);
        if (flowwerData == null)
            return;
        // avatarObj keeps the prefab returned by the lookup, not the clone; the clone exists only
        // in petTrans and is not stored in a field.
        avatarObj = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(flowwerData.PetPrefab);
        Transform petTrans = Instantiate(avatarObj.transform) as Transform;
        petTrans.parent = image.transform;
        // Setting parent first keeps the world position, so the local position is set afterwards
        // to place the pet at the image's origin, 2 units along negative z.
        petTrans.localPosition = new Vector3(0, 0, -2);

        // The pet shown (the clone petTrans) gets the pet animation component.
        if (petTrans.GetComponent<PetAnmitionNew>()==null)
        {
            petTrans.gameObject.AddComponent<PetAnmitionNew>();
        }



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Map()
    {
        MAP.SetActive(true);
        this.gameObject.SetActive(false);
    }


    public void Huanzhuang()
    {
        // The old pet is destroyed even when nowFlowwerData is null, so a call without data leaves
        // no pet shown.
        if (petShow != null)
            Destroy(petShow);
        if (nowFlowwerData != null)
        {
            Debug.Log(" nowFlowwerData.PetPrefab = " + nowFlowwerData.PetPrefab);
            var pet = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(nowFlowwerData.PetPrefab);
            petShow = Instantiate(pet) as GameObject;
            if (petShow.transform.GetComponent<PetAnmitionNew>()==null)
            {
                petShow.gameObject.AddComponent<PetAnmitionNew>();
            }

            // The local position and scale are set after parenting, so they are measured in
            // petPositionObj's space; the final scale of 82 is the one that stays.
            petShow.transform.parent = petPositionObj;
            petShow.transform.localScale = new Vector3(1, 1, 1);
            petShow.transform.localPosition = new Vector3(0, 0, -10);

            petShow.transform.localScale = new Vector3(82, 82, 82);
        }
    }


}
