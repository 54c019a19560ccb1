/*
 * Fills one list entry from a character's table data and the player's own record of that
 * character, and forwards a tap to the list panel's detail view.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

namespace WelroTro.Character.LevelUp
{
    /// <summary>
    /// A character's entry in the character list, placed under parentTransform: name, level, stars
    /// and whether it fights.
    /// </summary>
    public class CharacterInListPanel : MonoBehaviour
    {
        public Transform parentTransform;
        public Text nameText;
        public Text levelText;
        public Text starText;
        public GameObject fighting;
        [HideInInspector]
        public CharacterBasicData basicData;

        public void init(CharacterBasicData data, Transform parent)
        {
            basicData = data;
            parentTransform = parent;
            // Renames this GameObject to Character_ followed by the ID, such as Character_7, and
            // attaches it with its local values kept.
            name = "Character_" + data.id;
            transform.SetParent(parent, false);
            // The player's record for data.id is read directly, so the player must hold that
            // character.
            PlayerCharacterData playerData = PlayerInfo.instance.characterList.getOneByID(data.id);
            nameText.text = data.name;
            levelText.text = "Lv." + playerData.level;
            // Shows the star level over the table's maximum, for example 3/5.
            starText.text = playerData.starLevel + "/" + data.maxStar;
            fighting.SetActive(playerData.isFighting);
        }

        public void OnClickOpen()
        {
            CharacterListPanel.instance.OpenDetail(this);
        }
    }
}
