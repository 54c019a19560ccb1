/*
 * Drives the settings panel. On Start it registers the escape handler, picks the normal or iOS
 * panel layout, wires the tab buttons and fills the controls from PlayerInfo's player data. Tabs
 * switch among the sound, user and other panels, while toggles and sliders write straight back
 * into that shared player data. Other buttons open external pages, open the redeem-code panel or
 * start logout. Closing destroys the panel, and OnDestroy then removes the escape handler pushed
 * in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;


public class Setting : MonoBehaviour
{
	public GameObject MessageCheck;
	public GameObject MessageNormal;
	public	Slider	   MusicSlider;
	public	Slider	   EffectSlider;
	/// <summary>
	/// Tab buttons found among this object's children in Start, in hierarchy order; Start assumes
	/// at least two of them, or three when it is not a channel version.
	/// </summary>
	SettingBtnType[]   	TopBtns;

	public GameObject ObjSound;
	public GameObject ObjUser;
	public GameObject ObjOther;

	public Text  PlayerName;
	public Text  PlayerID;
	public Text	 Version;
	public Text	 VersionIOS;
	public Image PlayerIcon;
	public Button BtnQuit;
	public Button BtnBind;
	public GameObject ExChange;

	public GameObject LightCheck;
	public GameObject LightNormal;

	//ios
	public GameObject userNormal;
	public GameObject userIOS;
	public GameObject otherNormal;
	public GameObject otherIOS;

	public Button BtnQuitIOS;
	public Button BtnBindIOS;
	//ios

	public Sprite HeadIcon;

	public GameObject TopButtonOther;

	void LogAssetBundle()
	{
   	}


	void OnDestroy()
	{
		// Removes the handler pushed in Start, so Escape no longer calls into a destroyed panel.
		KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
	}



	void Start ()
	{
		// Channel builds hide the third tab and never wire TopBtns[2].
		if (LinesDefine.isChannelVersion)
		{
			TopButtonOther.SetActive(false);
		}
		else
		{
			TopButtonOther.SetActive (true);
		}
		KeyManager.GetInstance ().PushEscapeDelegate (OnClickClose);
		// When isShowReward is set, the normal user and other panels are shown; otherwise the iOS
		// variants are shown instead.
		if (PlayerInfo.instance.playerData.isShowReward) {
			userNormal.SetActive (true);
			otherNormal.SetActive (true);

			userIOS.SetActive (false);
			otherIOS.SetActive (false);

		} else {
			userNormal.SetActive (false);
			otherNormal.SetActive (false);

			userIOS.SetActive (true);
			otherIOS.SetActive (true);
		}

		TopBtns = GetComponentsInChildren<SettingBtnType> ();

		Button btn = null;
		btn = TopBtns [0].GetComponent<Button> ();
		// The delegate reads TopBtns[0].Type at click time, so each button switches to whatever
		// type its SettingBtnType holds.
		btn.onClick.AddListener (delegate() {
			InitStateByType (TopBtns [0].Type);
		});
		btn = TopBtns [1].GetComponent<Button> ();
		btn.onClick.AddListener (delegate() {
			InitStateByType (TopBtns [1].Type);
		});
		if (!LinesDefine.isChannelVersion) {
			btn = TopBtns [2].GetComponent<Button> ();
			btn.onClick.AddListener (delegate() {
				InitStateByType (TopBtns [2].Type);
			});
		}
		// Only the tab animations are set here; since InitStateByType is not called, the visible
		// panel at open is whatever the prefab starts with.
		SelectTopButton (SettingType.Type_Sound);
		InitData ();
		TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowSetting,0);



	}

	void InitData()
	{
		MusicSlider.value = PlayerInfo.instance.playerData.playerMusicValue;
		EffectSlider.value = PlayerInfo.instance.playerData.playerSoundValue;
		Version.text = "V_1.0.4";
		VersionIOS.text = "V_1.0.4";
		PlayerID.text = "用户ID: " + PlayerInfo.instance.playerData.playerID;
		PlayerName.text = PlayerInfo.instance.playerData.channeName;

		// Bind buttons are always hidden and quit buttons always shown, on both layouts.
		BtnBind.gameObject.SetActive (false);
		BtnBindIOS.gameObject.SetActive (false);
		BtnQuit.gameObject.SetActive (true);
		BtnQuitIOS.gameObject.SetActive (true);
		// Only 1 counts as on; any other value turns the toggle off and rewrites it as 2, so a
		// stored 0 becomes 2 when the panel opens.
		if (PlayerInfo.instance.playerData.playerNotifiy == 1)
		{
			SetMessageOn();
		}
		else
		{
			SetMessageOff();
		}

		if (PlayerInfo.instance.playerData.playerLightProtect == 1)
		{
			SetLightOn();
		}
		else
		{
			SetLightOff();
		}

		//下载图片
		StartCoroutine (LoadImg (PlayerInfo.instance.playerData.channelHead));
	}

	/// <summary>
	/// Falls back to HeadIcon on a download error, a missing texture or one narrower than 180
	/// pixels; a 128-pixel-wide picture keeps HeadIcon, while a 200-pixel one becomes the icon.
	/// </summary>
	IEnumerator LoadImg(string url)
	{
		Debug.Log ("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~"+url);
		WWW www = new WWW (url);
		yield return www;

		if (www.error == null) {
			var texture = www.texture; //获取提示完毕的图片
			if (texture == null || texture.width < 180) {
				PlayerIcon.sprite = HeadIcon;
			} else {
				// The sprite covers the whole texture, with its pivot at the bottom-left corner.
				PlayerIcon.sprite = Sprite.Create (texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));

			}
		} else {
			PlayerIcon.sprite = HeadIcon;
		}
		yield return null;
	}

	public void SelectTopButton(SettingType type)
	{
		// Exactly the buttons whose Type matches get the selected animation; all others are reset
		// to normal.
		for (int i = 0; i < TopBtns.Length; i++) 
		{
			if (TopBtns [i].Type == type)
			{
				TopBtns [i].SelectState ();
			}
			else 
			{
				TopBtns [i].NormalState ();
			}
		}
	}

	/// <summary>
	/// The Set methods write 1 for on and 2 for off; the UI objects are null-checked, so the data
	/// still updates without them.
	/// </summary>
	public void SetMessageOn()
	{
		if(MessageCheck != null)
		   MessageCheck.SetActive (true);
		if(MessageNormal != null)
		   MessageNormal.SetActive (false);
		PlayerInfo.instance.playerData.playerNotifiy = 1;
	}

	public void SetMessageOff()
	{
		if(MessageCheck != null)
		   MessageCheck.SetActive (false);
		if(MessageNormal != null)
		   MessageNormal.SetActive (true);
		PlayerInfo.instance.playerData.playerNotifiy = 2;
	}

	public void SetLightOn()
	{
		if(LightCheck != null)
		LightCheck.SetActive (true);
		if(LightNormal != null)
		LightNormal.SetActive (false);
		PlayerInfo.instance.playerData.playerLightProtect = 1;
	}

	public void SetLightOff()
	{
		if(LightCheck != null)
		LightCheck.SetActive (false);
		if(LightNormal != null)
		LightNormal.SetActive (true);
		PlayerInfo.instance.playerData.playerLightProtect = 2;
	}

	public void OnMusicValueChange()
	{
		PlayerInfo.instance.playerData.playerMusicValue = MusicSlider.value;
	}


	public void OnSoundValueChange()
	{
		PlayerInfo.instance.playerData.playerSoundValue = EffectSlider.value;
	}

	/// <summary>
	/// Plays the click sound, updates the tab animations, then shows exactly one of the three
	/// panels; an unknown type changes only the tab animations.
	/// </summary>
	public void InitStateByType(SettingType type)
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Click_Yes");
		SelectTopButton (type);
		switch (type)
		{
		case SettingType.Type_Sound:
			ObjSound.SetActive (true);
			ObjOther.SetActive (false);
			ObjUser.SetActive (false);
			break;
			
		case SettingType.Type_User:
			ObjUser.SetActive (true);
			ObjSound.SetActive (false);
			ObjOther.SetActive (false);
			break;
		case SettingType.Type_Other:
			ObjOther.SetActive (true);
			ObjSound.SetActive (false);
			ObjUser.SetActive (false);
			break;
		default:
			break;
		}
	}
		

	public void OnClickClose()
	{
		// Clears the MainMap_Change flag before destroying; OnDestroy then pops this same handler
		// from KeyManager.
		MainMap_Change.changeInstance.bigmapminyesorno = false;
		Destroy (gameObject);
	}

	public void OnClickWeiBo()
	{
		Debug.Log("=============OnClickWeiBo===============");
		Application.OpenURL ("http://social.example/u/studio");
		TalkDataManager.getInstance ().EventWithLevel (TalkDataManager.ClickWeibo);
	}

	public void OnClickLunTan()
	{
		Debug.Log("=============OnClickLunTan===============");
		Application.OpenURL("http://forum.example/forum-1321-1.html");
		// Besides opening the forum, records a Type24 task and synchronises player data.
		LevelTaskManager.getInstance().AddTaskData(LevelTaskManager.getInstance().Type24);
		PlayerInfo.instance.Synchronous (null, false);
		TalkDataManager.getInstance().EventWithLevel(TalkDataManager.ClickForum);

    }

	public void OnClickBind()
	{
		Debug.Log("=============OnClickBind===============");
	}

	public void OnClickChange()
	{
		// The redeem panel requires a connection; when offline, a prompt is shown and nothing is
		// created.
		if (!LinesDefine.IsConnnet)
		{
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("该功能需联网，请检查您的网络状态！", "PlayerInfoUICanvas");
			return;
		}


		Debug.Log("=============OnClickChange===============");

		GameObject exChangePanel = GameObject.Instantiate(ExChange) as GameObject;
		// Assigning parent keeps the world transform, so local position, scale and rotation are
		// set afterwards to place the panel 600 units above this panel's origin.
		exChangePanel.transform.parent = transform;
		exChangePanel.transform.localPosition = new Vector3(0, 600, 0);
		exChangePanel.transform.localScale = Vector3.one;
		exChangePanel.transform.localRotation = Quaternion.Euler (new Vector3(0, 0, 0));
		TalkDataManager.getInstance ().EventWithLevel (TalkDataManager.ClickExchange);
	}

	public void OnClickVersion()
	{
		Debug.Log("=============OnClickVersion===============");

		SystemPopUpBox.GetInstance().ShowPromptInfoBg("该版本已是最新版本", "PlayerInfoUICanvas");
	}
		
	public void OnClickQuit()
	{
		// The analytics event is sent before logout runs, because the coroutine yields first.
		StartCoroutine(LogOutAniShowOver());
		TalkDataManager.getInstance ().EventWithLevel (TalkDataManager.ClickExit);
	}

	IEnumerator LogOutAniShowOver()
	{
		NetLoading.GetInstance().ShowGameLoading();
		// Waiting for two frame ends lets the loading view render before LogOutGame starts.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		PlayerInfo.instance.LogOutGame ();
	}
}
