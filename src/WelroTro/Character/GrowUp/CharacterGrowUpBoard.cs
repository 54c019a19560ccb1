/*
 * Drives the star-evolution panel for one character. resetShowWithData fills the title, the
 * current and next star rows, the growth value, the unlocked avatar and the cost frames from a
 * CharacterAllData kept in showData. ClickGrowUpButton re-checks the player's currencies with
 * isEnoughNeedGoods and subtracts the costs from the shared PlayerInfo player data. It then raises
 * the character's star level, refreshes the characterLevelUpBoard (which must have been assigned
 * beforehand) and closes the panel. showData is the state linking the display to the button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using Spine;
using WelroTro.Character.LevelUp;
using WelroTro;
using System.Collections.Generic;

namespace WelroTro.Character.GrowUp
{
    public class CharacterGrowUpBoard : MonoBehaviour
    {
        //角色姓名标题
        public Text titleText;
        //四颗Image 黄星星
        public Image[] nowStarImageList;
        //四颗Image 黄星星 要升级到的+1
        public Image[] nextStarImageList;
        //成长值显示
        public Text growValueText;
        //解锁显示
        public Text unlockAvatarText;
        //所需要的物品
        public GameObject goldNeedFrame;
        public GameObject diamondNeedFrame;
        public GameObject germsNeedFrame;
        public GameObject virusNeedFrame;

        public Text goldNeedText;
        public Text diamondNeedText;
        public Text germsNeedText;
        public Text virusNeedText;
        //按钮
        public Button growUpButton;

        [HideInInspector]
        public WelroTro.Data.CharacterData.CharacterAllData showData;
        public CharacterListPanel slidingPlan;
        private PetAnmitionNew petanimation;
        [HideInInspector]
        public CharacterLevelUpBoard characterLevelUpBoard;

        // Use this for initialization
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Resets local scale and position, then sizes the panel to the canvas rect so it covers
        /// the whole canvas.
        /// </summary>
        public void setSize(RectTransform canvas)
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.localPosition = new Vector3(0, 0, 0);
            ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.rect.width);
            ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.rect.height);
        }

        public void resetShowWithData(CharacterAllData data)
        {
            showData = data;
            titleText.text = data.basicData.name;

            // The next row shows one more star than the current row; for example, starLevel 2
            // shows two current stars and three next stars.
            setStarsPosition(data.playerCharacterData.starLevel, nowStarImageList);
            setStarsPosition(data.playerCharacterData.starLevel + 1, nextStarImageList,false);

            //成长值显示
            int nowValue = data.growbasicAttackAddPerLevel;
            // Shown as the current value plus a coloured increase. For example, 30 now and 36 next
            // gives "成长值：30<color=#f9632d>+6</color>" in rich text.
            int addValue = data.nextGrowbasicAttackAddPerLevel - nowValue;
            growValueText.text = "成长值：" + nowValue + "<color=#f9632d>+" + addValue+"</color>";

            //解锁显示
            unlockAvatarText.text = "解锁：" + data.avatarDataByNextGrowLevel.avatarName;

            setNeedGameObjects(data.growDataByLevel.goodsList);
        }

        /// <summary>
        /// Activates the first starNum images and hides the rest. A shown star sits at x =
        /// moveDistance × i, so the current row grows left (0, −49, −98…) and the next row grows
        /// right (0, 49, 98…), with y and z kept.
        /// </summary>
        private void setStarsPosition(int starNum, Image[] stars,bool isNow=true)
        {
            int moveDistance = -49;
            if (!isNow)
            {
                moveDistance = 49;
            }
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < starNum)
                {
                   
                    stars[i].gameObject.SetActive(true);
                    stars[i].transform.localPosition = new Vector3(moveDistance * i, stars[i].transform.localPosition.y, stars[i].transform.localPosition.z);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }

        ///每种材料的显示
        private bool setNeedGameObjects(IList<CharacterLevelOrGrowDataGoods> goodsList)
        {
            // Reads the shared player data so each cost can be compared with what the player
            // holds.
            PlayerData playerData = PlayerInfo.instance.playerData;
            // All four frames are hidden first, so only currencies present in goodsList end up
            // visible.
            goldNeedFrame.SetActive(false);
            diamondNeedFrame.SetActive(false);
            germsNeedFrame.SetActive(false);
            virusNeedFrame.SetActive(false);
            // Counts the frames shown so far; this count decides each frame's grid cell.
            int slot = 0;
            bool whetherCanGrowUp = true;
            for (int i = 0; i < goodsList.Count;i++ )
            {
                CharacterLevelOrGrowDataGoods goods = goodsList[i];
                GameObject needFrame=null;
                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        needFrame = goldNeedFrame;
                        // Each text is reset to white before the comparison, so a previously red
                        // cost does not stay red after the player gains enough.
                        goldNeedText.color = Color.white;
                        goldNeedText.text = string.Empty + goods.count;
                        if (goods.count > playerData.playerGolds)
                        {
                            goldNeedText.color = Color.red;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                         needFrame=diamondNeedFrame;
                         diamondNeedText.color = Color.white;
                         diamondNeedText.text = string.Empty + goods.count;
                         if (goods.count > playerData.playerDiamonds)
                         {
                             diamondNeedText.color = Color.red;
                             whetherCanGrowUp = false;
                         }
                        break;
                      case LinesDefine.CURRENCY_TYPE.GERMS:
                          needFrame = germsNeedFrame;
                          germsNeedText.color = Color.white;
                          germsNeedText.text = string.Empty + goods.count;
                         if (goods.count > playerData.playerGerms)
                         {
                             germsNeedText.color = Color.red;
                             whetherCanGrowUp = false;
                         }
                        break;
                      case LinesDefine.CURRENCY_TYPE.VIRUS:
                        needFrame=virusNeedFrame;
                         virusNeedText.color = Color.white;
                         virusNeedText.text = string.Empty + goods.count;
                         if (goods.count > playerData.playerVirus)
                         {
                             virusNeedText.color = Color.red;
                             whetherCanGrowUp = false;
                         }
                        break;
                        
                }

                // A type outside the four currencies has no frame and is skipped without using a
                // slot.
                if (needFrame == null)
                {
                    continue;
                }

                needFrame.SetActive(true);
                // Shown frames fill a two-column grid: slot=0 gives (-110,-55), slot=1 (110,-55), slot=2
                // (-110,-115).
                int x = (slot%2)*220-110;
                int y = (slot / 2) * -60 - 55;

                needFrame.transform.localPosition =new Vector3(x, y, 0);
                // If goodsList repeats a type, the same frame moves to the later slot and shows
                // the later count, while the earlier slot stays empty.
                slot++;
            }
            return whetherCanGrowUp;

        }


        public void ClickGrowUpButton()
        {
            // Re-checks affordability at click time; the check reads CharacterGrowList by the
            // character's id and star level.
            bool isEnough = isEnoughNeedGoods(showData.playerCharacterData);

            if (!isEnough)
            {
                 SystemPopUpBox.GetInstance().ShowPromptInfoBg("请收集到足够的材料再进化!", "PlayerInfoUICanvas");
                return;
            }
    
            PlayerData playerData = PlayerInfo.instance.playerData;
            IList<CharacterLevelOrGrowDataGoods> goodsList = showData.growDataByLevel.goodsList;
            // Subtracts each cost from the matching currency of the shared player data; types
            // outside the four are ignored here, as in the display.
            for (int i = 0; i < goodsList.Count; i++)
            {
                CharacterLevelOrGrowDataGoods goods = goodsList[i];
               
                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        playerData.playerGolds = playerData.playerGolds - goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                        playerData.playerDiamonds = playerData.playerDiamonds - goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        playerData.playerGerms = playerData.playerGerms - goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        playerData.playerVirus = playerData.playerVirus - goods.count;
                        break;

                }
            }

            // Fetches the player's record for this character by id and raises its star level by
            // one.
            PlayerCharacterData playerChara = PlayerInfo.instance.characterList.getOneByID(showData.id);
            playerChara.starLevel = playerChara.starLevel + 1;
            playerChara.avatarID = showData.avatarDataByNextGrowLevel.Id;
            // showData is refreshed from the updated record before the level-up board and its list
            // entry are re-initialised with it.
            showData.initData(playerChara);

            characterLevelUpBoard.init(showData);
            characterLevelUpBoard.characterInListPanel.init(showData.basicData, characterLevelUpBoard.characterInListPanel.parentTransform);
            characterLevelUpBoard.playGrowUpAnimation();
            // Closes this panel last, after the level-up board has been refreshed and the
            // animation started.
            ClickCloseButton();
        }

        /// <summary>
        /// Static, so it can be called without a board instance. Returns false when no grow entry
        /// exists for the character's id and star level, and false on the first currency that
        /// exceeds the player's amount. Returns true for an empty goods list or when every cost is
        /// covered. Types outside the four currencies are not checked.
        /// </summary>
        public static bool isEnoughNeedGoods(PlayerCharacterData characterData)
        {
            CharacterGrowDataByLevel growDataByLevel = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel(characterData.id, characterData.starLevel);
            if (growDataByLevel == null)
            {
                return false;
            }
            PlayerData playerData = PlayerInfo.instance.playerData;
            IList<CharacterLevelOrGrowDataGoods> goodsList = growDataByLevel.goodsList;
            for (int i = 0; i < goodsList.Count; i++)
            {
                CharacterLevelOrGrowDataGoods goods = goodsList[i];

                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        if (goods.count > playerData.playerGolds)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                        if (goods.count > playerData.playerDiamonds)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        if (goods.count > playerData.playerGerms)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        if (goods.count > playerData.playerVirus)
                        {
                            return false;
                        }
                        break;

                }
            }

            return true;
        }

        public void ClickCloseButton()
        {
            Destroy(this.gameObject);
        }
    }
}
