/*
 * Panel for one activity shop item. Init shows the item's background and loads its asset bundle.
 * Once the bundle is loaded, the panel reveals the background and one of two extra objects chosen
 * by the icon file name. Clicking the button hands the item to ActivityCallback and reports an
 * event to TalkDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

public class ActivityShopSmallPanel : MonoBehaviour {
	private Image bg;
	public Button btn;
	private Text btnText;

	public delegate void ActivityShopPanelCallBack(ActivityShop data);
	public ActivityShopPanelCallBack ActivityCallback;
	public ActivityShop data;

	private string bundleName;

    public GameObject Shop21;

    public GameObject Shop29;



    void Awake () {
		// GetComponentInChildren also searches this object, so bg is the first Image found here or
		// below. It stays hidden until the bundle has loaded.
		bg = GetComponentInChildren<Image>();


		btn.onClick.AddListener(BtnCallBack);
		bg.gameObject.SetActive(false);



	}
	
	void OnDestroy() {
		AssetResources.instance.RemoveUseAsseteName(bundleName);
	}

	public void Init(ActivityShop data) {
		this.data = data;
		// The sprite is set once here and again after the bundle loads, when LoadSpriteAndShow
		// also shows it.
		bg.sprite = WelrotroSprite.LoadSprite(data.activityShopData.Item_ImageFileName, "ActivityBg");
		
		NetLoading.GetInstance().ShowLoading();
		StartCoroutine(LoadSpriteAndShow());

        // In this build mode, an item with exactly this name gets a different button sprite.
        if (LinesDefine.IsCheatVersion)
        {
            if (data.activityShopData.Item_Name == "角色全开")
            {
                btn.image.sprite = WelrotroSprite.LoadSprite("Texture/ActivityIcon/juesequankai_button", "Activity");
                btn.image.SetNativeSize();
            }
        }

        TalkDataManager.getInstance().TalkData(data.activityShopData.Item_Name, TalkDataManager.ShowActivityPage, 1);
    }

    IEnumerator LoadSpriteAndShow () {
		bundleName = "activity/" + data.activityShopData.Item_ImageFileName;
		AssetResources.instance.AddAssetName(bundleName);
		AssetResources.instance.LoadAssetBundleByName(bundleName);
		
		while (AssetResources.instance.IsRequestDone(bundleName) == false) {
			yield return null;
		}
		if (bg != null) {
			bg.sprite = WelrotroSprite.LoadSprite(data.activityShopData.Item_ImageFileName, "ActivityBg");
			bg.gameObject.SetActive(true);
		}
		NetLoading.GetInstance().EndLoading();
        Initdiffent();
    }

    public void Initdiffent()
    {
        // Neither object is switched off here, so an icon name matching neither case leaves both
        // in their prefab state.
        if (data.activityShopData.Item_IconFileName == "chengzhanglibao_icon")
        {
            //Shop21
            Shop21.SetActive(true);
        }
        else if (data.activityShopData.Item_IconFileName == "tehuidaoju_icon")
        {
            //Shop29
            Shop29.SetActive(true);
        }
    }


    public void BtnCallBack() {
		
		if (ActivityCallback != null) {
		ActivityCallback(data);
		}

        // The event name is the fixed prefix followed by the item name.
        TalkDataManager.getInstance().EventWithLevel("ClickActivityShopBuy" + data.activityShopData.Item_Name);
    }
}
