/*
 * Fills a reward popup with a prop icon and count from a redeem-code, achievement or active entry.
 * Icons come from SignPropBattleList by reward ID, are loaded from Resources under Prefabs/Sign,
 * and then take their native size. SettingTips also uses Exchangereward to choose how many slots
 * to lay out, while the other fillers use only the first slot.
 */
using UnityEngine;

public class Settingtips : MonoBehaviour {


	/// <summary>
	/// Slot objects; the second to fourth are activated only by SettingTips.
	/// </summary>
	public GameObject 				wp1;
	public GameObject				wp2;
	public GameObject				wp3;
	public GameObject				wp4;

	public UnityEngine.UI.Text    	Shumu1;
	public UnityEngine.UI.Image	    tips1Wp1;
	public UnityEngine.UI.Text    	Shumu2;
	public UnityEngine.UI.Image	    tips1Wp2;
	public UnityEngine.UI.Text    	Shumu3;
	public UnityEngine.UI.Image	    tips1Wp3;
	public UnityEngine.UI.Text    	Shumu4;
	public UnityEngine.UI.Image	    tips1Wp4;
	public UnityEngine.UI.Image	    hesebg;
	public UnityEngine.UI.Button	anniu;


	// Use this for initialization
	void Start ()
	{
       
	}
	
	// Update is called once per frame
	void Update ()
	{

        
	}

	public void SettingTips (SettingBiao setting)
	{
		// Exchangereward serves both as the icon lookup ID and, for values 2 to 4, as the slot
		// count; every filled slot shows the same icon and the count "x" + Exchangeparameter.
		SignPropbattle rewardIcon = SignPropBattleList.GetInstance ().GetById (setting.Exchangereward);
		// For 3 with Exchangeparameter 50, slots one to three sit at y 58, -3 and -68, each
		// reading x50. anniu moves to (-5, -139), hesebg grows to 408 by 233, and the frame grows
		// to 478 by 400.
		if(setting.Exchangereward == 3)
		{
			wp2.SetActive(true);
			wp3.SetActive(true);
			this.wp1.transform.localPosition=new Vector3(30,58,0);
			this.wp2.transform.localPosition=new Vector3(30,-3,0);
			this.wp3.transform.localPosition=new Vector3(30,-68,0);
			Shumu2.text = "x" + setting.Exchangeparameter;
			tips1Wp2.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp2.SetNativeSize ();

			Shumu3.text = "x" + setting.Exchangeparameter;
			tips1Wp3.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp3.SetNativeSize ();

			this.anniu.transform.localPosition=new Vector3(-5,-139,0);
			this.hesebg.transform.localPosition=new Vector3(-3,34,0);
			RectTransform hesebgsize = this.hesebg.GetComponent<RectTransform> ();
			hesebgsize.sizeDelta = new Vector2 (408, 233);
			this.gameObject.transform.localPosition=new Vector3(0,31,0);
			RectTransform framesize = this.gameObject.GetComponent<RectTransform> ();
			framesize.sizeDelta = new Vector2 (478, 400);

		}
		// Same layout as 3 plus a fourth slot at y -133; the frame and hesebg sizes are the same.
		if(setting.Exchangereward == 4)
		{
			wp2.SetActive(true);
			wp3.SetActive(true);
			wp4.SetActive(true);
			this.wp1.transform.localPosition=new Vector3(30,58,0);
			this.wp2.transform.localPosition=new Vector3(30,-3,0);
			this.wp3.transform.localPosition=new Vector3(30,-68,0);
			this.wp4.transform.localPosition=new Vector3(30,-133,0);
			Shumu2.text = "x" + setting.Exchangeparameter;
			tips1Wp2.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp2.SetNativeSize ();

			Shumu3.text = "x" + setting.Exchangeparameter;
			tips1Wp3.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp3.SetNativeSize ();

			Shumu4.text = "x" + setting.Exchangeparameter;
			tips1Wp4.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp4.SetNativeSize ();
		
			this.anniu.transform.localPosition=new Vector3(-5,-139,0);
			this.hesebg.transform.localPosition=new Vector3(-3,34,0);
			RectTransform hesebgsize = this.hesebg.GetComponent<RectTransform> ();
			hesebgsize.sizeDelta = new Vector2 (408, 233);
			this.gameObject.transform.localPosition=new Vector3(0,31,0);
			RectTransform framesize = this.gameObject.GetComponent<RectTransform> ();
			framesize.sizeDelta = new Vector2 (478, 400);

		}
		// For 2, the first two slots move to y 33 and -30 and only the second is filled here; the
		// frame size is left as in the prefab.
		if(setting.Exchangereward == 2)
		{
			wp2.SetActive(true);
			wp3.SetActive(true);
			this.wp1.transform.localPosition=new Vector3(30,33,0);
			this.wp2.transform.localPosition=new Vector3(30,-30,0);
			Shumu2.text = "x" + setting.Exchangeparameter;
			tips1Wp2.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
			tips1Wp2.SetNativeSize ();

			
		}

		// Runs for every value, so slot one is always filled; values outside 2 to 4 get only this
		// slot with the prefab layout.
		Shumu1.text = "x" + setting.Exchangeparameter;
		tips1Wp1.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
		tips1Wp1.SetNativeSize ();

    }
	
	public void AchievementTips (AchievementBiao achievement)
	{
		// Single slot: the icon comes from achievementReward and the count from
		// achievementParamenter.
		SignPropbattle rewardIcon = SignPropBattleList.GetInstance ().GetById (achievement.achievementReward);
		Shumu1.text = "x" + achievement.achievementParamenter;
		tips1Wp1.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
		tips1Wp1.SetNativeSize ();
	}
	
	public void TaskData (WelroTro.Data.TaskData taskdata)
	{
	}
	
	
	public void ActiveTips (ActiveData activedata)
	{
		// Single slot: the icon comes from ActiveReward and the count from Activenumber.
		SignPropbattle rewardIcon = SignPropBattleList.GetInstance ().GetById (activedata.ActiveReward);
		Shumu1.text = "x" + activedata.Activenumber;
		tips1Wp1.sprite = UnityEngine.Resources.Load<Sprite> ("Prefabs/Sign/" + rewardIcon.PropIcon);
		tips1Wp1.SetNativeSize ();
	}
	

	
	public void Deleted ()
	{
		Destroy (this.gameObject);
	}
}
