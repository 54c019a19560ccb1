/*
 * Shows the first-place or transcend result popup, chosen by number (6 or 5), which the creator
 * sets along with maplevelwin before Start runs. Start triggers the matching MapLevelWin action
 * and talk event, picks between two share layouts by the player's isShowWeixinShare flag and sets
 * the gold text. It also starts a coroutine that waits for the share image bundle before choosing
 * the character sprite. The buttons forward to MapLevelWin's Tips, WeixinTips and gold methods
 * with fixed codes and send the matching share events.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using System.Collections.Generic;
using WelroTro;

public class WinoneFirst : MonoBehaviour
{
    [HideInInspector]
    public MapLevelWin maplevelwin;
    [HideInInspector]
    public int number;
    public Image OneICon;
    public Text OneText;

    public Image xiaowanzi;
    public Image exit;
    public Image show;
    public Image goldbg;
    public Sprite[] xiaowanzishow;
    public GameObject type1;
    public GameObject type2;
    public Text info;
    public GameObject UIimage;
    void Start()
    {
        if (this.number == 6)
        {
            maplevelwin.LevelFirst();
            // Only the first-place result sets the player's FirstTime flag.
            WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.FirstTime = 1;

            TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffFirst, TalkDataManager.ShowOffFirstEvent, 1);
        }
        else if (this.number == 5)
        {
            maplevelwin.LevelTranscend();
            TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscend, TalkDataManager.ShowTranscendEvent, 1);

        }

        // With the flag set, type2 is shown instead of type1.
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
        // Uses MapLevelWin's shareGoldNum; a later InitNum call overwrites this text with its own
        // number.
        info.text = "当日首次分享将获得" + maplevelwin.shareGoldNum + "金币";
    }

    IEnumerator LoadSprite()
    {
        AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
        // Polls once per frame until the bundle request finishes; only then is the sprite swapped.
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages"))
        {
            yield return 0;
        }
        // Sprites come from the serialized xiaowanzishow array: index 0 for number 6 and index 1
        // for number 5. Any other number keeps the current sprite.
        if (this.number == 6)
        {
            xiaowanzi.sprite = xiaowanzishow[0];
        }
        else if (this.number == 5)
        {
            xiaowanzi.sprite = xiaowanzishow[1];
        }
        yield break;
    }
    public void japanceshi()
    {
        this.maplevelwin.JapanAddGold();
    }
    public void taiguoceshi()
    {
        this.maplevelwin.TaiguoAddGold();
    }
	void Update ()
    {
	
	}
    /// <summary>
    /// 销毁当前游戏物体
    /// </summary>
    public void Destorythis()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// 点击元年界面的分享
    /// </summary>
    public void Oneyears()
    {
        // Share code 6 matches the number used for the first-place popup, as 5 does for transcend
        // in Surpass.
        maplevelwin.Tips(6);
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffFirstShare, TalkDataManager.ShowOffFirstShareEvent, 1);
    }
    /// <summary>
    /// 点击超神的分享
    /// </summary>
    public void Surpass()
    {
        maplevelwin.Tips(5);
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscendShare, TalkDataManager.ShowTranscendShareEvent, 1);
    }

    public void InitNum(int num)
    {
        info.text = "当日首次分享将获得" + num + "金币";
    }
    /// <summary>
    /// 微信分享
    /// </summary>
    public void OnClickWeixin()//超神的微信分享按钮
    {
        maplevelwin.WeixinTips(5);
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowTranscendShare, TalkDataManager.ShowTranscendShareEvent, 1);
    }
    /// <summary>
    /// Shares the first-place board (WeixinTips 6) and sends the first-place share event.
    /// </summary>
    public void OnClickWeixin1()//元年的微信分享按钮
    {
        maplevelwin.WeixinTips(6);
        TalkDataManager.getInstance().TalkData(TalkDataManager.ShowOffFirstShare, TalkDataManager.ShowOffFirstShareEvent, 1);
    }
    /// <summary>
    /// 元年测试按钮
    /// </summary>
    public void Oneyearsceshi()
    {
        maplevelwin.FirstAddGold();
    }



    public void japan()
    {
        maplevelwin.Tips(8);
    }

    public void taiguo()
    {
        maplevelwin.Tips(9);
    }
}
