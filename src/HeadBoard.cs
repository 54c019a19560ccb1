/*
 * Shows a player's avatar above a map level. Init records the player's id and downloads the avatar
 * image, then puts it on the SpriteRenderer under the child named HeadBoardIcon. Images narrower
 * than 180 pixels get the default HeadIcon sprite instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeadBoard : MonoBehaviour {

    [HideInInspector]
    public string suid;
    public Sprite HeadIcon;

	// Use this for initialization
	void Start () {
        
	}

    public void Init(string suid, string url)
    {
        this.suid = suid;
        StartCoroutine(SetHead(url));
    }
	
    IEnumerator SetHead(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            Debug.Log("*******************" + texture.width + "  " + texture.height);
            if (texture == null || texture.width < 180)
            {
                transform.Find("HeadBoardIcon").GetComponentInChildren<SpriteRenderer>().sprite = HeadIcon;
            }
            else
            {
                transform.Find("HeadBoardIcon").GetComponentInChildren<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }
        else
        {
            Debug.LogError("www.error=" + www.error);
        }
        yield return null;
    }
}
