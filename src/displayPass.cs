/*
 * Shows the level-pass share screen. Start shows a loading indicator, picks between two share
 * layouts by isShowWeixinShare and starts a coroutine. The coroutine waits for the share image
 * bundle, randomly picks one of two sprites and ends the loading. Init and Showdisplay show or
 * hide the gold reward text by IsShow. The share buttons hide their controls and the reward text,
 * then after 0.05 s call MapLevelWin's Tips(4) or WeixinTips(4) and send the share event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using WelroTro.Character.LevelUp;
using WelroTro.Character;
using WelroTro.Character.GrowUp;
using System.Collections.Generic;

public class displayPass : MonoBehaviour
{
    /// <summary>
    /// 关卡
    /// </summary>
    public Text level;
    /// <summary>
    /// 次数
    /// </summary>
    public Text number;
    /// <summary>
    /// 分享
    /// </summary>
    public Button hiddenbutton;
    public MapLevelWin maplevewin;
    /// <summary>
    /// 判定是否显示提示
    /// </summary>
    public bool IsShow;
    public Image xiaowanzi;
    public GameObject type1;
    public GameObject type2;
    public Text info;
	// Use this for initialization
	void Start () {
        // The loading shown here is ended only at the end of LoadSprite, after the bundle request
        // is done.
        NetLoading.GetInstance().ShowLoading();

        if (WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.isShowWeixinShare)
        {
            type1.SetActive(false);
            type2.SetActive(true);
        }
        else
        {
            type1.SetActive(true);
            type2.SetActive(false);
        }

        StartCoroutine(LoadSprite());
	}

    IEnumerator LoadSprite()
    {
        AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
        {
            yield return 0;
        }
        // Range with int bounds excludes the upper bound, so random is 0 or 1 and i equals it; the
        // sprite is "Showweibo_0" or "Showweibo_1".
        int random = UnityEngine.Random.Range(0, 2);
        Debuger.LogError("图片是" + random);
        int i = 0;
        if (random == 1)
        {
            i = 1;
        }
        xiaowanzi.sprite = WelroTro.WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "Showweibo_" + i);
        NetLoading.GetInstance().EndLoading();
        yield break;
    }

	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// IsShow must be set before the call. When it is false the text is cleared and hidden; when it
    /// is true, num is shown.
    /// </summary>
    public void Init(int num)
    {
        if (IsShow)
        {
            this.info.gameObject.SetActive(true);
            this.info.text = "当日首次分享将获得" + num + "金币";
        }
        else
        {
            this.info.text = null;
            this.info.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as Init, except the gold amount comes from maplevewin.shareGoldNum.
    /// </summary>
    public void Showdisplay(int levels,int numbers)
    {
        if (IsShow)
        {
            this.info.gameObject.SetActive(true);
            this.info.text = "当日首次分享将获得"+maplevewin.shareGoldNum+"金币";
        }
        else
        {
            this.info.text = null;
            this.info.gameObject.SetActive(false);
        }
    }
    public  void HideButton()
    {
        hiddenbutton.gameObject.SetActive(false);
        this.info.gameObject.SetActive(false);
        // The button and text are hidden first and the share runs after a 0.05 s delay, so they
        // are already hidden when Tips(4) runs.
        StartCoroutine(screenshot(0.05f));
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
    }
    
    /// <summary>
    /// Hides type2 rather than hiddenbutton, then shares through Tips(4) like HideButton.
    /// </summary>
    public void WeiboButton()
    {
        type2.SetActive(false);
        this.info.gameObject.SetActive(false);
        StartCoroutine(screenshot(0.05f));
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
    }

    /// <summary>
    /// Same as WeiboButton, but ends in WeixinTips(4).
    /// </summary>
    public void WeixinButton()
    {
        type2.SetActive(false);
        this.info.gameObject.SetActive(false);
        StartCoroutine(weixinScreenshot(0.05f));
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffShare, TalkDataManager.ShowOffShareEvent, 1);
    }


    IEnumerator weixinScreenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        maplevewin.WeixinTips(4);
    }

    /// <summary>
    /// 截图的协成
    /// </summary>
    IEnumerator screenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        maplevewin.Tips(4);

    }

    public void Deatorys()
    {
        Destroy(gameObject);
    }

    public void ceshi()
    {
    }

}
