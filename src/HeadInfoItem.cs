/*
 * One row of the friend popup. Init writes the friend's name, star count and position, then
 * downloads the avatar into Icon. A failed download or an image narrower than 180 pixels shows the
 * default HeadIcon instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using System.IO;
using System;


public class HeadInfoItem : MonoBehaviour {
    public Image Icon;
    public Text Name;
    public Text Num;
    public Text Index;

    public Sprite HeadIcon;

	// Use this for initialization
	void Start () {
	
	}
	
    public void Init(FriendData data,int index)
    {
        Name.text = data.Item_Name;
        Num.text = data.Star+"";
        Index.text = index + ".";
        StartCoroutine(LoadImg(data.Item_IconFileName));

    }

    IEnumerator LoadImg(string url)
    {
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            if (texture == null || texture.width < 180f)
            {
                Icon.sprite = HeadIcon;
            }
            else
            {
                // The pivot here is the bottom-left corner, unlike the centered pivot HeadBoard
                // uses.
                Icon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0f, 0f));
            }
        }
        else
        {
            Icon.sprite = HeadIcon;
        }
        yield return null;
    }

}
