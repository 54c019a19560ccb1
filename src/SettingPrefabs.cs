using UnityEngine;

public class SettingPrefabs : MonoBehaviour
{

	public UnityEngine.UI.Text Setting;
	public SettingBiao seting;
	public  Transform App;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}


	public void Settings()
	{

		seting = SettingBiaoDan.GetInstance ().GetSilpDay (Setting.text);
		if (seting != null) {
			if (seting.cishu == 0) {
				GameObject ani1 = Resources.Load ("Prefabs/Sign/兑换码奖励弹出框")as GameObject;
				Transform aninman1 = Instantiate (ani1.transform)as Transform;
				aninman1.parent = GameObject.Find ("Canvas").transform;
				aninman1.localPosition = new Vector3 (0, 0, 0);
				aninman1.localScale = new Vector3 (1, 1, 1);
				Settingtips trs = aninman1.GetComponent<Settingtips> ();
				trs.SettingTips (seting);
				seting.cishu = seting.cishu + 1;
				Over ();
			} else {
				SystemPopUpBox.GetInstance().ShowPromptInfoBg("此兑换码已经使用过了！", "PlayerInfoUICanvas");
			}
		} else {
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("无效的兑换码！", "PlayerInfoUICanvas");
		}
	}


	public void Over()
	{
		Destroy (this.gameObject);
	}

}
