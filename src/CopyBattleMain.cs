/*
 * Drives the copy-battle level-select screen. On start it binds each CopyItem child to a copy
 * level, shows the reset item's count and icon, and registers guide targets, while Update scrolls
 * a banner text. Level clicks arrive through the static instance and must pass GotoBattle's check
 * against CopyBattleManager.curLevel before an entry dialog is spawned. A reset runs from
 * ClickReset to a confirm panel to ClickInfoTip2OK; that request's callback lowers the local item
 * count and chains a reward request before the loading overlay ends. OnDestroy undoes what Awake,
 * Start and Init registered.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;
using System.Collections.Generic;
using WelroTro.HttpCommand;
using WelroTro;
using UnityEngine.UI;
using WelroTro.Data.Customs;
using Spine;

public class CopyBattleMain : MonoBehaviour
{
	public GameObject info;
	public GameObject infoTip;
	public GameObject infoTip2;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; CopyItem.ClickLevel reaches this screen through it,
	/// so clicks go to the most recently awakened screen.
	/// </summary>
	public static CopyBattleMain instance;
	/// <summary>
	/// Banner scroll speed in local units per second along x; at 120, one pass from x 1000 to x
	/// -1000 takes about 16.7 seconds.
	/// </summary>
	private Vector3 moveSpeed = new Vector3(120, 0, 0);

	public Image Icon;
	public Text Num;

	public Text moveText;
	public Text tip;

	// Use this for initialization
	void Awake ()
	{
		// Paired with PopEscapeDelegate in OnDestroy, so the escape key routes to OnClickClose
		// while this screen exists.
		KeyManager.GetInstance ().PushEscapeDelegate (OnClickClose);
		CopyBattleMain.instance = this;
		
		// Starts the banner at the right end of the range that Update scrolls and wraps.
		moveText.transform.localPosition = new Vector3 (1000, 0, 0);
	}

	void Start ()
	{
		Init ();

		// The count label shows the player's stock of the reset item; a missing record shows x0.
		PropCkData propData = PropCkDataList.GetInstance ().GetPropCkdata (CopyBattleManager.ResetItemID);
		if (propData == null) {
			Num.text = "x0";
		} else {
			
			Num.text = "x" + propData.BuyNumber;
		}


		PropData data = PropDataList.GetInstance ().GetPropdata (CopyBattleManager.ResetItemID);
		if (data != null) {
			
			Icon.sprite = WelrotroSprite.LoadSprite ("Texture/PropIcon/" + data.Item_IconFileName);
			
			Icon.SetNativeSize ();
		}

		// Guide registrations here and in Init are removed again in OnDestroy.
		Transform copyLevelCanvas = transform.FindChild ("CopyLevelCanvas");
		if (copyLevelCanvas != null) {
			//引导
			GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, copyLevelCanvas.gameObject, GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.StoryCopyLevel);
			GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, copyLevelCanvas.gameObject, GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.StoryCopyLevel2);
		}


		// Stores today's date under a PlayerPrefs key, formatted as year-month-day.
		string today = System.DateTime.Now.ToString ("yyyy-MM-dd");
		PlayerPrefs.SetString ("copybattleredtag", today);

		// isNextLevel is set by CopyBattleManager.ShowOrHideCopyLevel; when it is true the screen
		// goes straight to the current level's entry dialog.
		if (CopyBattleManager.GetInstance ().isNextLevel) {
			GotoBattle (CopyBattleManager.GetInstance ().curLevel);
		}
	}

	public void Init ()
	{
		moveText.text = "挑战小丸子的<color=#e8bc23>梦想樱桃星球</color>，赢取海量<color=#ff008d>樱桃！</color>挑战进度每三天将自动刷新！";

		// Items are paired with levels by index, so the order of the CopyItem children decides
		// which item shows which level.
		CopyItem[] items = transform.GetComponentsInChildren<CopyItem> ();

		ArrayList copyLevels = LevelScoreAndDropsDataList.GetInstance ().GetLevelByType (LevelScoreAndDropsData.LevelType.Type_CopyLevel);

		tip.text = "每三天关卡将自动重置";

		// With more copy levels than items, no item is bound at all, although both texts above are
		// already set.
		if (copyLevels.Count > items.Length) {
			return;
		}

		for (int i = 0; i < copyLevels.Count; i++) {
			LevelScoreAndDropsData levelData = copyLevels [i] as LevelScoreAndDropsData;

			if (levelData != null) {
				items [i].Init (levelData.levelId);
				if (i == 0) {
					// Only the first item becomes the guide target for the click-level step.
					GuideViewManager.SetGuideObject (GuideSelectObject.GuideSelectObjectType.UIObject, items [i].gameObject, GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickCopyLevel);
				}
			}
		}
	}

	void Update ()
	{
		// Moves the banner left each frame and wraps it back to x 1000 once it passes x -1000.
		Vector3 step = moveSpeed * Time.deltaTime;
		if (moveText != null) {
			moveText.transform.localPosition -= step; 
		}
		if (moveText.transform.localPosition.x < -1000) {
			moveText.transform.localPosition = new Vector3 (1000, 0, 0);
		}
	}

	/// <summary>
	/// The flag is ignored; both overloads refresh every item.
	/// </summary>
	public void RefreshLevel (bool iscu)
	{
		RefreshLevel ();
	}

	public void RefreshLevel ()
	{
		// Each CopyItem recomputes its reward icon, number sprites and animation from the current
		// CopyBattleManager state.
		CopyItem[] items = transform.GetComponentsInChildren<CopyItem> ();

		for (int i = 0; i < items.Length; i++) {
			items [i].RefreshItem ();
		}
	}

	public void GotoBattle (int levelId)
	{
		// Only the current level may be entered: a lower ID counts as passed and a higher one as
		// locked, and each gets a prompt. For example, with curLevel 1003, level 1002 is refused
		// as passed and 1004 as locked.
		if (CopyBattleManager.GetInstance ().curLevel > levelId) {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("您已通过此关", "PlayerInfoUICanvas");
			return;
		}

		if (CopyBattleManager.GetInstance ().curLevel < levelId) {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("您还不能挑战此关", "PlayerInfoUICanvas");
			return;
		}

		// Level data is loaded and the character list reset before the dialog appears.
		CustomsDataList.GetInstance ().ReadLevelData (levelId);
		
		PlayerInfo.instance.ResetCharacterList ();
		
		StartCoroutine (GotoBattle ());
	}

	/// <summary>
	/// Ends in its first step, so StartCoroutine creates the dialog synchronously, inside the
	/// GotoBattle call.
	/// </summary>
	public IEnumerator GotoBattle ()
	{
		GameObject prefab = Resources.Load ("GameDialog/EnterCopyDialogPrefab") as GameObject;
		var dialog = Instantiate (prefab) as GameObject;
		dialog.transform.parent = transform.FindChild ("Canvas");
		dialog.transform.localPosition = new Vector3 (0, -454, 0);
		dialog.transform.localScale = new Vector3 (1f, 1f, 1f);

		yield break;
	}

	public void ClickInfo ()
	{
		if (!info.activeSelf) {
			info.gameObject.SetActive (true);
		}
	}

	public void ClickInfoClose ()
	{
		if (info.activeSelf) {			
			info.gameObject.SetActive (false);
		}
	}

	public void ClickInfoTipClose ()
	{
		if (infoTip.activeSelf) {			
			infoTip.gameObject.SetActive (false);
		}
	}

	public void ClickInfoTip2Close ()
	{
		if (infoTip2.activeSelf) {			
			infoTip2.gameObject.SetActive (false);
		}
	}

	public void ClickInfoTip2OK ()
	{
		// The overlay stays up until ResetCallBack fails or ItemRefresh runs.
		NetLoading.GetInstance ().ShowLoading ();
		LinesGameHttpByPhp.GetInstance ().CopyBattleResetByPHP (ResetCallBack);
	}

	public void ClickReset ()
	{ 
		// With no reset items the reset panels are never shown.
		int count = PropCkDataList.GetInstance ().GetBuyNumber (CopyBattleManager.ResetItemID);
		Debug.Log ("==============================" + count);
		if (count <= 0) {
			SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("您没有刷新符", "PlayerInfoUICanvas");
			return;
		}

		// At 1001, the lowest value curLevel returns, infoTip is shown; otherwise infoTip2 is
		// shown, whose handlers are ClickInfoTip2Close and ClickInfoTip2OK.
		if (CopyBattleManager.GetInstance ().curLevel == 1001) {
			if (!infoTip.activeSelf) {			
				infoTip.gameObject.SetActive (true);
			}
		} else {
			
			if (!infoTip2.activeSelf) {			
				infoTip2.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// The loading overlay shown in ClickInfoTip2OK stays up on success until ItemRefresh ends it,
	/// once the follow-up reward request returns.
	/// </summary>
	private void ResetCallBack (bool isSuc)
	{
		if (isSuc) {
			PropCkData propData = PropCkDataList.GetInstance ().GetPropCkdata (CopyBattleManager.ResetItemID);

			// After a successful reset only the local copy of the stock is decremented, and it
			// never goes below zero.
			if (propData != null && propData.BuyNumber > 0) {
				propData.BuyNumber--;
			}

			if (infoTip2.activeSelf) {			
				infoTip2.gameObject.SetActive (false);
			}

			RefreshLevel ();


			if (propData.BuyNumber < 0) {
				propData.BuyNumber = 0;
			}

			Num.text = "x" + propData.BuyNumber;
			// Chains the reward request; its callback ItemRefresh ends the loading overlay and
			// refreshes the items again.
			LinesGameHttpByPhp.GetInstance ().CopyBattleRewardByPHP (ItemRefresh);
		} else {
			if (infoTip2.activeSelf) {			
				infoTip2.gameObject.SetActive (false);
			}
			NetLoading.GetInstance ().EndLoading ();
		}
	}

	private void ItemRefresh (bool isSuc)
	{
		// Ends the overlay whatever the outcome; items are refreshed again only on success.
		NetLoading.GetInstance ().EndLoading ();
		if (isSuc) {
			RefreshLevel ();
		}
	}

	public void OnClickClose ()
	{
		// The manager destroys the instantiated copy-battle object, releases its bundle names and
		// shows the main map again.
		CopyBattleManager.GetInstance ().DestroyCopy ();
	}

	void OnDestroy ()
	{
		KeyManager.GetInstance ().PopEscapeDelegate (OnClickClose);
		CopyBattleMain.instance = null;

		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.ClickCopyLevel);
		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.StoryCopyLevel);
		GuideViewManager.RemoveGuideObject (GuideDataManager.GuideType.MainGuide, (int)GuideDataManager.MainGuideStep.StoryCopyLevel2);
		// Cleared so that a later opening does not jump straight into a battle.
		CopyBattleManager.GetInstance ().isNextLevel = false;
	}
}
