/*
 * Drives the star-up panel for one character. It loads the current and next skill text, works out
 * the level, gold and stone cost of the next star, and colours each cost by whether the player
 * meets it. Init must run first, because it fills showData and the three sufficiency flags that
 * OnClickStarUp later reads. A click checks connection, max star and each flag in turn, then sends
 * the request. StarUpCallBack then deducts the cost, raises the star by one and re-runs Init to
 * redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine.UI;

public class CharacterDetailStarUp : MonoBehaviour {

	/// <summary>
	/// Holds a snapshot rebuilt from PlayerInfo on each Init; the cost getters, click handler and
	/// callbacks all read from it.
	/// </summary>
	private CharacterAllData showData;

	public Image skillLv;
	public PetSkillNumber skillScript;
	public Text skillName;
	public Text skillDes;
	public Text needLvNum;
	public Text needGoldNum;
	public Text needStoneNum;

	public GameObject needLV;
	public GameObject needGold;
	public GameObject needStone;

	public Image[] lines;

	public Text next;
	public SkeletonAnimation btnAnim;
	public SkeletonAnimation titleAnim;

	public Image StoneIcon;

	/// <summary>
	/// These flags are set by SetCurUpNeedNum and read by OnClickStarUp, so they reflect the costs
	/// and stock as of the last redraw, not live totals.
	/// </summary>
	private bool isLevelEnough = true;
	private bool isStoneEnough = true;
	private bool isGoldEnough = true;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Inits the data.
	/// 外部传入,星级是进来时候的数据
	/// </summary>
	/// <param name="data">Data.</param>
	public void Init(CharacterAllData  data)
	{
		showData = data;

		// Re-reads the player's character record by id, so the panel shows the current star and
		// level rather than whatever the caller held.
		PlayerCharacterData newer = PlayerInfo.instance.characterList.getOneByID (showData.basicData.id);
		showData = new CharacterAllData (newer);
		setSkill ();
		// The costs are keyed on the star level of the passed-in data, as the summary notes, while
		// setSkill above uses the refreshed record.
		SetCurUpNeedNum (data.playerCharacterData.starLevel);
	}

	/// <summary>
	/// Sets the skill.
	/// </summary>
	private void setSkill()
	{
		// This is the skill for the current star. The icon sprite path uses starLevel+1, so star 0
		// loads green1.
		int skillID = CharacterBasicList.instance.getSkillIDById (showData.basicData.id, showData.playerCharacterData.starLevel);
		CharacterSkillData skillData = CharacterSkillList.GetInstance ().GetPetSkill (skillID);
		skillName.text = skillData.skillName;
		skillLv.sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/green" + (showData.playerCharacterData.starLevel+1));
		skillDes.text = skillData.skillDesc;
		skillScript.InitSkillNumber (skillData.skillIcon);


		//next
		int nextSkillID =  CharacterBasicList.instance.getSkillIDById (showData.basicData.id, showData.playerCharacterData.starLevel+1);
		CharacterSkillData nextSkillData = CharacterSkillList.GetInstance ().GetPetSkill (nextSkillID);
		if (showData.playerCharacterData.starLevel >= showData.basicData.maxStar) {
			next.text = "<color=#cb7a31>( 下一级</color><color=#4ca900> 未开启</color><color=#cb7a31> )</color>";
		} else {
			next.text = "<color=#cb7a31>( 下一级</color><color=#4ca900>" + nextSkillData.skillNextDesc+"</color><color=#cb7a31> )</color>";
		}
	}

	/// <summary>
	/// Gets the need lv.
	/// 得到最终升到的星级,所需要的等级
	/// 因为最终等级是0到5 所以 ,传进来的数值加一
	/// </summary>
	/// <returns>The need lv.</returns>
	public int GetNeedLv(int targetStar)
	{
		int needLv = 0;

		// Targets 1 to 4 need levels 5, 10, 15 and 20. Any other target, including 0 or 5, falls
		// through and returns 0, so no level gate applies.
		switch (targetStar) {
		case 1:
			needLv = 5;
			break;
		case 2:
			needLv = 10;
			break;
		case 3:
			needLv = 15;
			break;
		case 4:
			needLv = 20;
			break;	
		}
		return needLv;
	}

	/// <summary>
	/// Gets the need stone.
	/// </summary>
	/// <returns>The need stone.</returns>
	/// <param name="targetStar">Target star.</param>
	public int GetNeedStone (int targetStar) {
		int needStone = 0;

		// Only oneStarUpNum's length is checked; each tier array is then read at index 0 for the
		// stone count. For example, target 3 returns threeStarUpNum[0], and targets outside 1 to 4
		// return 0.
		if (showData.basicData.oneStarUpNum.Length < 1) {
			return 0;
		}

		switch (targetStar) {
		case 1:
			needStone = showData.basicData.oneStarUpNum [0];
			break;
		case 2:
			needStone = showData.basicData.twoStarUpNum [0];
			break;
		case 3:
			needStone = showData.basicData.threeStarUpNum [0];
			break;
		case 4:
			needStone = showData.basicData.fourStarUpNum [0];
			break;	
		}
		return needStone;
	}

	/// <summary>
	/// Gets the need gold.
	/// </summary>
	/// <returns>The need gold.</returns>
	/// <param name="targetStar">Target star.</param>
	public int GetNeedGold (int targetStar) {
		int needGold = 0;

		// Gold sits at index 1 of the same tier arrays, so the guard asks for at least two
		// entries. For example, target 2 returns twoStarUpNum[1].
		if (showData.basicData.oneStarUpNum.Length < 2) {
			return 0;
		}

		switch (targetStar) {
		case 1:
			needGold = showData.basicData.oneStarUpNum [1];
			break;
		case 2:
			needGold = showData.basicData.twoStarUpNum [1];
			break;
		case 3:
			needGold = showData.basicData.threeStarUpNum [1];
			break;
		case 4:
			needGold = showData.basicData.fourStarUpNum [1];
			break;	
		}
		return needGold;
	}

	/// <summary>
	/// Gets the need I.
	/// </summary>
	/// <returns>The need I.</returns>
	/// <param name="targetStar">Target star.</param>
	public int GetNeedID (int targetStar) {
		int needID = 0;

		// Returns 0 when oneStarUpNeed has fewer than two entries. Otherwise every target from 1
		// to 4 yields oneStarUpNeed[0], and any other target yields 0.
		if (showData.basicData.oneStarUpNeed.Length < 2) {
			return 0;
		}

		switch (targetStar) {
		case 1:
			needID = showData.basicData.oneStarUpNeed [0];
			break;
		case 2:
			needID = showData.basicData.oneStarUpNeed [0];
			break;
		case 3:
			needID = showData.basicData.oneStarUpNeed [0];
			break;
		case 4:
			needID = showData.basicData.oneStarUpNeed [0];
			break;	
		}
		return needID;
	}

	/// <summary>
	/// Sets the cur up need number.
	/// </summary>
	/// <param name="curStar">Current star.</param>
	public void SetCurUpNeedNum (int curStar) {


		// 满级
		if (curStar >= showData.basicData.maxStar) {
			// At or past maxStar there is no next cost, so placeholders replace the numbers, the
			// skill icon's parent is hidden and the button animation is turned off. The three
			// flags keep their previous values.
			needLvNum.text = "? ? ?";
			needLvNum.fontSize = 42;
			needGoldNum.text = "? ? ?";
			needGoldNum.fontSize = 42;
			needStoneNum.text = "? ? ?";
			needStoneNum.fontSize = 42;

			skillLv.transform.parent.gameObject.SetActive (false);

			btnAnim.gameObject.SetActive (false);
			titleAnim.AnimationName = "starup_stop";
			return;
		}

		// Costs are for the next star: curStar 2 gives targetStar 3, which needs level 15 and
		// reads the threeStarUpNum entries.
		int targetStar = curStar + 1;

		int needLv = GetNeedLv (targetStar);
		int needStone = GetNeedStone (targetStar);
		int needGold = GetNeedGold (targetStar);
		int needID = GetNeedID (targetStar);

		// Each unmet requirement clears its flag and tints its number; a met one sets the flag and
		// resets the colour to white.
		if (showData.playerCharacterData.level < needLv) {
			isLevelEnough = false;
			needLvNum.color = new Color (1, 0.39215687f, 0.39215687f, 1);

		} else {
			isLevelEnough = true;
			needLvNum.color = new Color (1, 1, 1, 1);
		}

		if (PlayerInfo.instance.playerData.playerGolds < needGold) {
			isGoldEnough = false;
			needGoldNum.color = new Color (1, 0.39215687f, 0.39215687f, 1);
		} else {
			isGoldEnough = true;
			needGoldNum.color = new Color (1, 1, 1, 1);
		}

		// When no prop record exists for needID, the icon keeps its previous sprite.
		PropData needPropData = PropDataList.GetInstance ().GetPropdata (needID);
		if (needPropData != null) {
			StoneIcon.sprite = Resources.Load<Sprite> ("Texture/PropIcon/" + needPropData.Item_IconFileName);
		}
		// 暂时只会这种方法
		PropCkData propCkData = PropCkDataList.GetInstance ().GetPropCkdata(needID);
		// Stone stock is BuyNumber on the PropCkData for needID. With no such record, the player
		// counts as having none.
		if (propCkData != null) {
			if (propCkData.BuyNumber < needStone) {
				isStoneEnough = false;
				needStoneNum.color = new Color (1, 0.39215687f, 0.39215687f, 1);
			} else {
				isStoneEnough = true;
				needStoneNum.color = new Color (1, 1, 1, 1);
			}
		} else {
			isStoneEnough = false;
			needStoneNum.color = new Color (1, 0.39215687f, 0.39215687f, 1);	
		}

		// The text is written after the colour checks, and the level value gets a 级 suffix.
		needLvNum.text = needLv.ToString ()+"级";
		needGoldNum.text = needGold.ToString ();
		needStoneNum.text = needStone.ToString ();

		// The active button animation and the starup title play only when all three requirements
		// are met.
		if (isLevelEnough && isGoldEnough && isStoneEnough) {
			btnAnim.gameObject.SetActive (true);
			titleAnim.AnimationName = "starup";
		} else {
			btnAnim.gameObject.SetActive (false);
			titleAnim.AnimationName = "starup_stop";
		}
	}


	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure: network, max star, level, gold,
	/// then stones. Only when all pass is the request sent, with a loading overlay that
	/// StarUpCallBack ends.
	/// </summary>
	public void OnClickStarUp () {
		if (!LinesDefine.IsConnnet) {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能需联网，请检查您的网络状态！", "PlayerInfoUICanvas");
			return;
		}

		if (showData.playerCharacterData.starLevel >= showData.basicData.maxStar) {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("已升至当前最高星级！", "PlayerInfoUICanvas");
			return;
		}

		if (!isLevelEnough) {
			// The messages follow GetNeedLv's thresholds by current star: star 0 needs level 5 to
			// reach star 1, and star 3 needs level 20 to reach star 4.
			if (showData.playerCharacterData.starLevel < 1) {
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("请将角色升至5级！", "PlayerInfoUICanvas");
			} else if(showData.playerCharacterData.starLevel < 2) {
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("请将角色升至10级！", "PlayerInfoUICanvas");
			} else if(showData.playerCharacterData.starLevel < 3) {
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("请将角色升至15级！", "PlayerInfoUICanvas");
			} else if(showData.playerCharacterData.starLevel < 4) {
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("请将角色升至20级！", "PlayerInfoUICanvas");
			}
			return;
		}

		if (!isGoldEnough) {
			// Being short on gold opens the GetGoldTip dialog under LevelUpCanvas, with
			// GotoGoldCallBack as its close callback, instead of a text prompt.
			GameObject tipPrefab = Resources.Load ("GameDialog/GetGoldTip") as GameObject;
			GameObject goldTip = GameObject.Instantiate (tipPrefab) as GameObject;
			Transform levelUpCanvas = GameObject.Find ("LevelUpCanvas").transform;
			goldTip.transform.SetParent (levelUpCanvas);
			goldTip.transform.localScale = Vector3.one;
			goldTip.transform.localPosition = Vector3.zero;
			goldTip.transform.localEulerAngles = Vector3.zero;
			goldTip.GetComponent<GetGoldTip> ().Init (levelUpCanvas, new sweepstake1.CloseGoldUI(GotoGoldCallBack));
			return;
		}

		if (!isStoneEnough) {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("您的碎片不足！", "PlayerInfoUICanvas");
			return;
		}

		// The server request is keyed on the character record's id; local stock is only deducted
		// later, in the callback on success.
		LinesGameHttpByPhp.GetInstance().GetStarUpByPHP(new CommandDelegateGameCallBack(StarUpCallBack), showData.playerCharacterData.id);
		NetLoading.GetInstance().ShowLoading();

		TalkDataManager.getInstance().EventWithLevelAndRole("OnClickStarUp_" + showData.playerCharacterData.id, showData.playerCharacterData.level);
	}

	public void GotoGoldCallBack ()
	{
		Debug.Log ("xxxxxxxxxxxxxxxxxxxxxxxxxx");
		// After the gold dialog closes, text on the detail and list panels is reset when those
		// panels and their reset components exist. Init then re-reads the data, so the gold colour
		// reflects any change.
		if (CharacterDetailInfo.Instance != null) {
			UITextResetWithFontTextureChange textReset = CharacterDetailInfo.Instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
			if (textReset != null) {
				textReset.ResetText ();
			}
		}
		if (CharacterListPanel.instance != null) {
			UITextResetWithFontTextureChange textReset = CharacterListPanel.instance.gameObject.GetComponent<UITextResetWithFontTextureChange> ();
			if (textReset != null) {
				textReset.ResetText ();
			}
		}
		Init (showData);
	}

	public void StarUpCallBack(bool isSuc) {
		// The loading overlay ends on both success and failure; a failure changes nothing else.
		NetLoading.GetInstance().EndLoading();

		if (isSuc) {
			IList<CharacterLevelOrGrowDataGoods> goodsList = showData.levelData.goodsList;
			// The cost is deducted before starLevel is raised because ReduceNeedNum charges
			// curStar+1. Swapping these two lines would charge the following star's cost.
			ReduceNeedNum (showData.playerCharacterData.starLevel);

			showData.playerCharacterData.starLevel++;

			SetStarUpAnim ();
			// initData rebuilds showData from the raised star, and Init then redraws the skill and
			// costs for the new next star.
			showData.initData (showData.playerCharacterData);
			Init (showData);

			if (CharacterDetailInfo.Instance != null) {
				CharacterDetailInfo.Instance.InitData ();
			}
			WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Pet_LevelUp");
		}
	}

	/// <summary>
	/// Reduces the need number.
	/// </summary>
	/// <param name="curStar">Current star.</param>
	public void ReduceNeedNum (int curStar) {
		// Recomputes the same next-star costs as SetCurUpNeedNum and subtracts them locally. Gold
		// goes through addPlayerGolds with a negated amount, and stones come off BuyNumber when a
		// record exists.
		int targetStar = curStar + 1;

		int needStone = GetNeedStone (targetStar);
		int needGold = GetNeedGold (targetStar);
		int needID = GetNeedID (targetStar);

		// 减去金币
		PlayerInfo.instance.playerData.addPlayerGolds (-needGold);

		// 暂时 只会这种物品 减法
		PropCkData propCkData = PropCkDataList.GetInstance().GetPropCkdata(needID);
		if (propCkData != null) {
			propCkData.BuyNumber -= needStone; 
		}
	}

	/// <summary>
	/// Sets the star up anim.
	/// </summary>
	public void SetStarUpAnim() {
		GameObject starUpShow = null;
		if (CharacterListPanel.instance != null) {
			// The effect prefab is taken from CharacterListPanel; without that panel no effect shows.
			starUpShow = GameObject.Instantiate (CharacterListPanel.instance.CharacterStarUpShow) as GameObject;
		}
		if (starUpShow == null)
			return;
		// Without MainMap_Change the effect stays at the scene root, so the transform reset below
		// then applies in world space.
		if(MainMap_Change.changeInstance!=null)
			starUpShow.transform.SetParent (MainMap_Change.changeInstance.gameObject.transform);

		starUpShow.transform.localScale = Vector3.one;
		starUpShow.transform.localPosition = Vector3.zero;
		starUpShow.transform.localEulerAngles = Vector3.zero;
		// The effect receives showData after starLevel was raised, so it shows the new star.
		starUpShow.GetComponent<CharacterStarUpShow> ().Init (showData);
	}

	/// <summary>
	/// Determines if is enough need goods the specified data.
	/// </summary>
	/// <returns><c>true</c> if this instance is enough need goods the specified data; otherwise, <c>false</c>.</returns>
	/// <param name="data">Data.</param>
	public bool isEnoughNeedGoods(PlayerCharacterData data) {
		return true;
	}
}
