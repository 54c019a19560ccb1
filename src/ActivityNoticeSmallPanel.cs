/*
 * Shows a notice-type activity, which is only a background image. The image is hidden until its
 * asset bundle loads, then it is set and revealed. The bundle name is registered as in use while
 * loading and released when the panel is destroyed.
 */
using UnityEngine;
using WelroTro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.HttpCommand;

public class ActivityNoticeSmallPanel : MonoBehaviour {

    private Image bg;
    private Button btn;
    private Text btnText;
    public ActivityNotice data;
    private string bundleName;

    void Awake()
    {
        bg = GetComponentInChildren<Image>();
        bg.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        AssetResources.instance.RemoveUseAsseteName(bundleName);
    }    

    public void Init(ActivityNotice data)
    {
        this.data = data;
        // The sprite is set right away and again after the bundle loads, because it may not be
        // available before that.
        bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
        StartCoroutine(LoadSpriteAndShow());
        TalkDataManager.getInstance().TalkData(data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
    }

    private IEnumerator LoadSpriteAndShow()
    {
        bundleName = "activity/"+data.Activity_ImageFileName;
        AssetResources.instance.AddAssetName(bundleName);
        AssetResources.instance.LoadAssetBundleByName(bundleName);
        while (!AssetResources.instance.IsRequestDone(bundleName))
        {
            yield return 0;
        }
        if (bg != null)
        {
            bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            bg.gameObject.SetActive(true);
        }
    }
}
