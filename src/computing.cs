/*
 * Start asks the MapLevelWin for the dish reward, which fills this panel through InitNum and
 * createimage. Share and exit clicks go back to the same MapLevelWin, and exit also destroys the
 * panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coupon panel of the win screen: the level's signature dish and its picture, shared for the
/// day's first share reward.
/// </summary>
public class computing : MonoBehaviour
{
    public MapLevelWin maplevelwin;
    public Text info;
    public Text dishText;
    public Image dishImage;

    void Start()
    {
        maplevelwin.caidanjiangli();
    }

    public void InitNum(int num)
    {
        info.text = "当日首次分享将获得" + num + "金币";
    }

    public void createimage(string text, string imageUrl)
    {
        dishText.text = text;
        // With no picture address, the image keeps whatever sprite it already had.
        if (!string.IsNullOrEmpty(imageUrl))
        {
            StartCoroutine(LoadImage(imageUrl));
        }
    }

    IEnumerator LoadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);
        yield return www;
        // A failed download only leaves the old sprite in place; no error is shown.
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            // The sprite covers the whole downloaded texture, with its pivot at the centre.
            dishImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    public void OnClickShare()
    {
        maplevelwin.Tips(7);
    }

    public void OnClickExit()
    {
        maplevelwin.CaidanExit();
        Destroy(gameObject);
    }
}
