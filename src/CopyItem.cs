/*
 * Shows one copy level on the select screen and bobs it up and down. Init or RefreshItem binds it
 * to a level ID and recomputes three things from CopyBattleManager: the extra-reward icon, the
 * number sprites and the Spine animation. Its position relative to curLevel drives all three.
 * Passed levels get pass numbers and a random finish animation, the current level gets an arrival
 * or idle animation, and later levels get a closed animation plus any reward icon. Clicks forward
 * the level ID to CopyBattleMain.instance.GotoBattle.
 */
using WelroTro;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Level;
using Spine;

public class CopyItem: MonoBehaviour
{
	public SkeletonAnimation spineAnim;

	private float moveTime = 0f;
	private int moveSide = 1;
	/// <summary>
	/// Bob speed of 6 units per second; Update turns it around about 3 units either side of
	/// Original.
	/// </summary>
	private Vector3 moveSpeed = new Vector3 (0, 6, 0);
	private float moveMaxTime = 1f;

	private int levelID;
	/// <summary>
	/// Rest position captured in Start; the bob is bounded around its y.
	/// </summary>
	private Vector3 Original;
	public Image Num;
	public Image Num2;
	public Image passNum;

	public Image Icon;

	void Awake ()
	{
		// Hidden until SetAnim shows it, which first happens in Init.
		spineAnim.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
		Original = this.transform.localPosition;

		// The integer Range excludes its upper bound, so the roll is 1 to 99; even rolls start
		// upward and odd rolls downward.
		int roll = UnityEngine.Random.Range (1, 100);
		if (roll % 2 == 0) {
			moveSide = 1;
		} else {
			moveSide = -1;
		}

		// A random start offset of up to 2 units keeps neighbouring items out of step.
		float offsetY = UnityEngine.Random.Range (-2f, 2f);
		this.transform.localPosition = new Vector3 (Original.x, Original.y + offsetY, Original.z);
	}

	public void Init (int levelID)
	{
		this.levelID = levelID;

		SetReward ();
		SetNum ();
		SetAnim ();
	}

	private void SetNum ()
	{
		Num.gameObject.SetActive (false);
		Num2.gameObject.SetActive (false);
		passNum.gameObject.SetActive (false);

		// Copy number for the sprites; for example, level 1012 gives 12.
		int num = CopyBattleManager.GetInstance ().LevelIdToCopyID (levelID);

		string path = "num";
		// Passed levels use the pass sprite prefix, all others the number prefix.
		if (CopyBattleManager.GetInstance ().curLevel > levelID) {
			path = "pass";
		} else {
			path = "num";
		}

		// The digit count picks the image. One digit uses Num; two digits are split, so 12 loads
		// path plus 1 on the main image and path plus 2 on its child named num. Longer numbers
		// leave all three images hidden.
		int count = num.ToString ().Length;

		if (count == 1) {
			Num.gameObject.SetActive (true);
			Num.sprite = WelrotroSprite.LoadSprite ("Texture/CopyBattle/" + path + num);
			Num.SetNativeSize ();
		} else if (count == 2) {
			Debug.Log ("xxxxxxxxxxxxxxxxxxxxx" + num / 10);
			
			// Passed two-digit levels use passNum, others Num2.
			if (CopyBattleManager.GetInstance ().curLevel > levelID) {
				passNum.gameObject.SetActive (true);
				passNum.sprite = WelrotroSprite.LoadSprite ("Texture/CopyBattle/" + path + num / 10);
				passNum.SetNativeSize ();
				passNum.transform.FindChild ("num").GetComponentInChildren<Image> ().sprite = WelrotroSprite.LoadSprite ("Texture/CopyBattle/" + path + num % 10);
				
				passNum.transform.FindChild ("num").GetComponentInChildren<Image> ().SetNativeSize ();
				
			} else {
				Num2.gameObject.SetActive (true);
				Num2.sprite = WelrotroSprite.LoadSprite ("Texture/CopyBattle/" + path + num / 10);
				Num2.SetNativeSize ();
				Num2.transform.FindChild ("num").GetComponentInChildren<Image> ().sprite = WelrotroSprite.LoadSprite ("Texture/CopyBattle/" + path + num % 10);
				Num2.transform.FindChild ("num").GetComponentInChildren<Image> ().SetNativeSize ();
			}
		}



	}

	public void ClickLevel ()
	{
		Debug.Log ("======================="+levelID);
		CopyBattleMain.instance.GotoBattle (levelID);
	}

	public void SetAnim ()
	{
		spineAnim.gameObject.SetActive (true);
		// Passed levels pick one of three finish animations from the random roll modulo 3.
		if (levelID < CopyBattleManager.GetInstance ().curLevel) {
			int finish = UnityEngine.Random.Range (0, 100);
			finish = finish % 3;
			switch (finish) {
			case 0:
				{
					spineAnim.AnimationName = "GK_finish";
					break;
				}
			case 1:
				{
					spineAnim.AnimationName = "GK_finish2";
					break;
				}
			case 2:
				{
					spineAnim.AnimationName = "GK_finish3";
					break;
				}
			}

		} else if (levelID == CopyBattleManager.GetInstance ().curLevel) {
			// The change flag is consumed here, so only the first item to refresh after an advance
			// plays the arrival animation; the event handler later switches it to the idle loop.
			if (CopyBattleManager.GetInstance ().isChange) {
				spineAnim.AnimationName = "GK_now_in";
				spineAnim.state.Event += SpineAnim1Finish; 
				CopyBattleManager.GetInstance ().isChange = false;
			} else {
				spineAnim.AnimationName = "GK_now_stop";
			}
		} else {
			spineAnim.AnimationName = "GK_close";
		}
	}

	private void SpineAnim1Finish (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.Data != null) {
			// Only an event carrying this exact string switches to the idle animation; other
			// events are ignored.
			if (e.String.Equals ("huidiao")) {
				spineAnim.AnimationName = "GK_now_stop";
			} 

		}
	}

	public void RefreshItem ()
	{
		
		SetReward ();
		SetNum ();
		SetAnim ();
	}


	private void SetReward ()
	{
		string key = CopyBattleManager.GetInstance ().LevelIdToCopyID (levelID).ToString ();
		RewardData data = CopyBattleManager.GetInstance ().GetExtraReward (key);
		if (data != null) {
			PropData propData = PropDataList.GetInstance ().GetPropdata (data.PropID);
			// The icon shows only when a reward is stored for this copy ID, its prop data exists
			// and the level is still ahead of curLevel; passed and current levels hide it.
			if (propData != null && CopyBattleManager.GetInstance ().curLevel < levelID) {
				Icon.transform.parent.gameObject.SetActive (true);
				Icon.sprite = WelrotroSprite.LoadSprite ("Texture/PropIcon/" + propData.Item_IconFileName);
				Icon.SetNativeSize ();
			} else {
				Icon.transform.parent.gameObject.SetActive (false);
				
			}
		} else {
			Icon.transform.parent.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 step = moveSpeed * Time.deltaTime * moveSide;

		this.transform.localPosition += step;

		// Positions are truncated to ints before comparing, so the direction turns once y is more
		// than 3 units past Original.y either way.
		if ((int)(this.transform.localPosition.y) < (int)(Original.y) - 3) {
			moveSide = 1;
		} else if ((int)(this.transform.localPosition.y) > (int)(Original.y) + 3) {
			moveSide = -1;
		}
	}
}
