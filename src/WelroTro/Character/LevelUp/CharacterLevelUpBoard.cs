/*
 * Fills a board from one CharacterAllData, which later calls read back. Each cost goes into the
 * needTexts slot indexed by its currency type and turns red when the player holds less. A fresh
 * copy of the character's pet prefab replaces the one shown before. A level-up is checked locally
 * for connection, level cap and every cost before the server is asked. On success the callback
 * applies the same change to the local data and redraws both this board and the character's list
 * entry. The evolve board is placed beside this one and given a reference back to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Character.GrowUp;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

namespace WelroTro.Character.LevelUp
{
    /// <summary>
    /// Level-up board of one character: level, attack, the currencies the next level costs (from
    /// the character's level table) and its look, with the detail's star-up part; it also holds the
    /// character's entry in the list and opens the evolve board.
    /// </summary>
    public class CharacterLevelUpBoard : MonoBehaviour
    {
        /// <summary>
        /// Set by whoever creates the board; LevelUpCallBack redraws it, so it has to be set before
        /// a level-up returns.
        /// </summary>
        [HideInInspector]
        public CharacterInListPanel characterInListPanel;
        public Text levelText;
        public Text attackText;
        // One per LinesDefine.CURRENCY_TYPE: gold, diamonds, germs, virus.
        public Text[] needTexts;
        public Transform petParent;
        public CharacterGrowUpBoard characterGrowUpBoard;

        private CharacterAllData showData;
        private PetAnmitionNew pet;

        public void init(CharacterAllData data)
        {
            showData = data;
            CharacterDetailInfo.Instance.characterDetailStarUp.Init(data);
            levelText.text = "Lv." + data.playerCharacterData.level + "/" + data.basicData.maxLevel;
            attackText.text = data.attack.ToString();
            // Cleared first so currency types missing from this level's costs show nothing instead
            // of the previous character's numbers.
            for (int i = 0; i < needTexts.Length; i++)
            {
                needTexts[i].text = string.Empty;
            }
            foreach (CharacterLevelOrGrowDataGoods goods in data.levelData.goodsList)
            {
                needTexts[(int)goods.type].text = goods.count.ToString();
                // An equal amount counts as enough: a cost of 100 gold with 100 held stays white,
                // the same rule OnClickLevelUp applies.
                needTexts[(int)goods.type].color = goods.count > Currency(goods.type) ? Color.red : Color.white;
            }
            // The old model is destroyed on each init, so the redraw after a level-up does not
            // stack models under petParent.
            if (pet != null)
            {
                Destroy(pet.gameObject);
            }
            GameObject petObject = Instantiate(PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(data.avatarDataNow.PetPrefab)) as GameObject;
            pet = petObject.AddComponent<PetAnmitionNew>();
            petObject.transform.SetParent(petParent, false);
        }

        /// <summary>
        /// Uses the pet made by the last init, so init has to run first.
        /// </summary>
        public void playGrowUpAnimation()
        {
            pet.PlayWinAnimation();
        }

        /// <summary>
        /// The server raises the level and takes the cost; the same is done here once it agrees.
        /// </summary>
        public void OnClickLevelUp()
        {
            if (!LinesDefine.IsConnnet)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能需联网，请检查您的网络状态！", "PlayerInfoUICanvas");
                return;
            }
            if (showData.playerCharacterData.level >= showData.basicData.maxLevel)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("已升至当前最高等级！", "PlayerInfoUICanvas");
                return;
            }
            // Any single cost that is short stops the request before the server is asked.
            foreach (CharacterLevelOrGrowDataGoods goods in showData.levelData.goodsList)
            {
                if (goods.count > Currency(goods.type))
                {
                    SystemPopUpBox.GetInstance().ShowPromptInfoBg("请收集到足够的材料再升级!", "PlayerInfoUICanvas");
                    return;
                }
            }
            // LevelUpCallBack ends the loading indicator on success and on failure alike.
            LinesGameHttpByPhp.GetInstance().GetLevelUpByPHP(new CommandDelegateGameCallBack(LevelUpCallBack), showData.id);
            NetLoading.GetInstance().ShowLoading();
        }

        void LevelUpCallBack(bool isSuccess)
        {
            NetLoading.GetInstance().EndLoading();
            if (!isSuccess)
            {
                // On failure nothing local changes, so the board keeps showing the old level.
                return;
            }
            // Costs go out as negative amounts, so 200 gold (type 0) becomes
            // AddInfoDataByPropID(11, -200).
            foreach (CharacterLevelOrGrowDataGoods goods in showData.levelData.goodsList)
            {
                // Currency types 0-3 are the prop ids 11-14.
                PlayerInfo.instance.AddInfoDataByPropID(11 + (int)goods.type, -goods.count);
            }
            showData.playerCharacterData.level++;
            // initData rebuilds the derived values from the raised level before init redraws them.
            showData.initData(showData.playerCharacterData);
            init(showData);
            // The list entry is redrawn in place with the parentTransform it already has.
            characterInListPanel.init(showData.basicData, characterInListPanel.parentTransform);
        }

        /// <summary>
        /// The evolve board over this one; a character at its highest star has none.
        /// </summary>
        public void OnClickGrowUp()
        {
            // A null growDataByLevel marks the last star, so no board is made.
            if (showData.growDataByLevel == null)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("已进化至最高星级！", "PlayerInfoUICanvas");
                return;
            }
            CharacterGrowUpBoard board = Instantiate(characterGrowUpBoard) as CharacterGrowUpBoard;
            board.transform.SetParent(transform.parent, false);
            board.setSize((RectTransform)transform.parent);
            board.characterLevelUpBoard = this;
            board.resetShowWithData(showData);
        }

        /// <summary>
        /// The array order has to match CURRENCY_TYPE, since the enum value is used as the index,
        /// the same way needTexts is indexed.
        /// </summary>
        int Currency(LinesDefine.CURRENCY_TYPE type)
        {
            PlayerData data = PlayerInfo.instance.playerData;
            return new int[] { data.playerGolds, data.playerDiamonds, data.playerGerms, data.playerVirus }[(int)type];
        }
    }
}
