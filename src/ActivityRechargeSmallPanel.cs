/*
 * Shows the player's progress toward a recharge threshold of 168 and opens a form once the
 * threshold is reached. On Awake or Init the panel asks the server for the player's activity
 * status and stores the returned status in typle. It then calls StartShow, which either draws the
 * progress bar or switches to the finished look through UIChange. MeetRequirements loads and opens
 * the form prefab and hands it this panel through its activel field, so the form can mark the
 * activity as done. CheckRedTag reports a state to RedTagEventCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro.Data.Shop;

public class ActivityRechargeSmallPanel : MonoBehaviour {
	private Image bg;
	private Button btn;
    public Image TipsImage;
    public Image BtnImage;
    public Text btnText;
    public Text btnText1;
    public SkeletonAnimation ButtonAnimator;

    /// <summary>
    /// Assigned by Init. CheckRedTag and the form's Succeed read and write its Activity_IsFinish,
    /// so it must be set before either of them runs.
    /// </summary>
    public ActivityRechargeData data;

    //充值
    public Image Button;
   

    public Image Progress;
    public Text Money;
    public GameObject Accumulated;
    public GameObject AccumulatedYes;

    public delegate void ActivityRedTagEvent(int state);
    public ActivityRedTagEvent RedTagEventCallback;

    /// <summary>
    /// Holds the last CurExValue read by StartShow, which compares it against 168.
    /// </summary>
    public float MoneyNumber;
    /// <summary>
    /// The status from the server. A status-1 reply copies data.status into it, and a failed
    /// request sets it to 1. StartShow and MeetRequirements treat 2 as finished, and the form's
    /// Succeed sets it to 2.
    /// </summary>
    public int typle = 0;

    private void Awake() {
		// GetComponentInChildren also searches this object, so bg and btn are the first Image and
		// Button found here or below.
		bg = GetComponentInChildren<Image>();

		btn = GetComponentInChildren<Button>();
        RequestStatus();
    }

    public void RequestStatus()
    {
        GetActivityUserStatusByPHP(RequestStatusCallBack);
    }



    public void StartShow()
    {
        // The value is read again on every call, so a status refresh after the shop visit from
        // GoToRecharge picks up new recharges.
        MoneyNumber = VipDataList.GetInstance().CurExValue;
        if (typle==2)
        {
            UIChange();
        }
        else
        {
            // Below the threshold the progress group is shown with text such as "42/168".
            if (MoneyNumber < 168)
            {
                AccumulatedYes.SetActive(false);
                Accumulated.SetActive(true);
                Money.text = MoneyNumber + "/168";
                // A full bar is 770 wide. For example, 42 gives 42 × 770 / 168 = 192.5, drawn at a
                // fixed height of 28.
                float Progressoffset = (MoneyNumber * 770) / 168;
                RectTransform Progressrect = Progress.gameObject.transform.GetComponent<RectTransform>();
                Progressrect.sizeDelta = new Vector2(Progressoffset, 28);
            }
            else
            {
                // At 168 or more only the reached marker is shown, and the button look stays as it
                // is, unlike in UIChange.
                Accumulated.SetActive(false);
                AccumulatedYes.SetActive(true);
            }
        }

    }



    /// <summary>
    /// Posts playerID to the activity-status endpoint. The reply arrives in
    /// GetActivityUserStatusByPHPCallBack, which also receives gameEventCallBack as its third
    /// argument.
    /// </summary>
    public void GetActivityUserStatusByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        HttpCommandByPhp httpCommandByPhp = new HttpCommandByPhp();
        httpCommandByPhp.HttpCommandByPHP(GetActivityUserStatusByPHPCallBack, gameEventCallBack, "PlayerActivityUserAction/getActivityUserStatus/", httpFormData);
    }

    /// <summary>
    /// Expects JSON with an integer status; when that status is 1, data.status becomes typle. A
    /// successful reply with any other status leaves typle unchanged, which is 0 until a value
    /// arrives. A failed request forces typle to 1. In every case StartShow redraws the panel and
    /// the loading indicator is ended.
    /// </summary>
    public void GetActivityUserStatusByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            Debug.Log("UseShopByPHPCallBack ===" + result);
            JsonData root = JsonMapper.ToObject(result);
            int status = (int)root["status"];
            if (status == 1)
            {
                JsonData data = root["data"];
                typle = (int)data["status"];
            }
        }
        else
        {
            typle = 1;
        }
        StartShow();
        NetLoading.GetInstance().EndLoading();
    }
    public void UIChange()
    {
        // Switches to the finished look: a grey button sprite, a tip sprite at its native size,
        // the reached marker, and the second button text in place of the first text and its
        // animation. It ends with CheckRedTag, which reads data.
        BtnImage.sprite = Resources.Load<Sprite>("UI/Image/Battlestart/gray_button");
        TipsImage.sprite = Resources.Load<Sprite>("Texture/ActivityIcon/CongratulationsToGetAround");
        TipsImage.SetNativeSize();
        Accumulated.SetActive(false);
        AccumulatedYes.SetActive(true);
        btnText.gameObject.SetActive(false);
        ButtonAnimator.gameObject.SetActive(false);
        btnText1.gameObject.SetActive(true);
        CheckRedTag();
    }

    void RequestStatusCallBack(bool isSuc)
    {

    }

    /// <summary>
    /// Stores the activity data and repeats the lookups and the status request that Awake performs.
    /// </summary>
    public void Init(ActivityRechargeData data) {
		this.data = data;

		bg = GetComponentInChildren<Image>();
		btn = GetComponentInChildren<Button>();
        RequestStatus();
    }

    IEnumerator LoadSpriteAndShow() {
        string bundleName = "activity/" + data.Activity_ImageFileName;
        AssetResources.instance.LoadAssetBundleByName(bundleName);

        while (AssetResources.instance.IsRequestDone(bundleName) == false) {
            yield return null;
        }
        if (bg != null && bg.sprite != null) {
        }
    }

    public void MeetRequirements()
    {
        // When typle is already 2 only a prompt is shown. Otherwise the loading indicator appears
        // and the form bundle is loaded, which ends in AddPhoneForm.
        if (typle == 2)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
        }
        else
        {
            NetLoading.GetInstance().ShowLoading();
            StartCoroutine(LoadPhoneForm("activity/ActivityRechargeSmallPanelPrefabs", "ActivityRechargeSmallPanelPrefabs"));
        }
    }

	/// <summary>
	/// Registers the bundle name, then polls once per frame until AssetResources reports the
	/// request done. It then takes the bundle's main asset, fetched with an empty asset name, as
	/// the form prefab. The form's DestiryThis releases the same name.
	/// </summary>
	IEnumerator LoadPhoneForm(string assetName,string prefabName) {
		AssetResources.instance.AddAssetName(assetName);
		AssetResources.instance.LoadAssetBundleByName(assetName);
		
		while (AssetResources.instance.IsRequestDone(assetName) == false) {
			yield return null;
		}
		GameObject formPrefab = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, string.Empty);
		AddPhoneForm(formPrefab);
	}
	
	void OnDestroy() {
		AssetResources.instance.RemoveUseAsseteName ("activity/ActivityRechargeSmallPanel");
	}
	
	public void AddPhoneForm(GameObject formPrefab) {
		GameObject phoneForm = Instantiate(formPrefab) as GameObject;
		ActivityRechargeSmallPanelPrefabs form = phoneForm.GetComponent<ActivityRechargeSmallPanelPrefabs>();
		// SetParent keeps the world position by default, so the local position and scale are reset
		// afterwards to centre the form at unit scale.
		phoneForm.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
		phoneForm.transform.localPosition = new Vector3(0, 0, 0);
		phoneForm.transform.localScale = new Vector3(1, 1, 1);
		// Gives the form a reference back to this panel, so its Succeed can set typle and data and
		// call UIChange.
		form.activel =this;
        // Closes the indicator shown by MeetRequirements.
        NetLoading.GetInstance().EndLoading();
    }
    public void GoToRecharge()
    {
		// RequestStatus is passed as the close callback so the status is fetched again after a visit to the
		// shop.
		VipShopMain.OpenShopPanel("PlayerInfoUICanvas", ShopType.Type_Diamond,RequestStatus, WelroTro.Data.PlayerData.PropData.PropID.ID_None);
    }

    /// <summary>
    /// Reports 1 when the current value is at least 168 and Activity_IsFinish is not 2, otherwise
    /// 2. For example, 200 with Activity_IsFinish 0 gives 1, and the same value after Succeed has
    /// set it to 2 gives 2. Nothing is sent when no callback is set.
    /// </summary>
    public void CheckRedTag() {
        int state = 2;
        if (VipDataList.GetInstance().CurExValue >= 168 && data.Activity_IsFinish != 2)
        {
            state = 1;
        }

        if (RedTagEventCallback != null) {
            RedTagEventCallback(state);
        }
    }
}
