/*
 * Checks a typed code against the local SettingBiao table and, on its first use, shows the reward
 * popup and removes itself.
 */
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

		seting = SettingBiaoDan.GetInstance ().GetByNumber (Setting.text);
		if (seting != null) {
			// cishu lives on the shared table entry, so a second try of the same code in this run
			// gets the already-used prompt.
			if (seting.cishu == 0) {
				GameObject tipsPrefab = Resources.Load ("Prefabs/Sign/兑换码奖励弹出框")as GameObject;
				Transform tipsTrans = Instantiate (tipsPrefab.transform)as Transform;
				// The popup is parented under the object named Canvas and reset to its origin at
				// unit scale.
				tipsTrans.parent = GameObject.Find ("Canvas").transform;
				tipsTrans.localPosition = new Vector3 (0, 0, 0);
				tipsTrans.localScale = new Vector3 (1, 1, 1);
				Settingtips tips = tipsTrans.GetComponent<Settingtips> ();
				tips.SettingTips (seting);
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
