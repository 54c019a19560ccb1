/*
 * Fills a friend-list popup. SetItem creates one HeadInfoItem row per friend under parent,
 * numbered from 1, and grows the grid container when it holds more than three rows. OnClickClose
 * clears HeadInfoManager's click flag and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HeadInfo : MonoBehaviour {

    public Transform parent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetItem(List<FriendData> friendList)
    {
        for (int i = 0; i < friendList.Count; i++)
        {
            GameObject prefab = Resources.Load("GameDialog/HeadInfoItem") as GameObject;
            GameObject row = Instantiate(prefab) as GameObject;
            if (parent != null)
            {
                row.transform.SetParent(parent);
            }
            row.transform.localScale = Vector3.one;
            row.transform.localPosition = Vector3.zero;
            row.transform.localEulerAngles = Vector3.zero;

            HeadInfoItem item = row.GetComponent<HeadInfoItem>();
            item.Init(friendList[i], i + 1);
        }

        if (friendList.Count > 3)
        {
            GridLayoutGroup grid = parent.GetComponent<GridLayoutGroup>();
            float x = grid.cellSize.x;
            // The height covers n cells with spacing only between them: for cells 100 high,
            // spacing 10 and 5 friends this is 110 * 5 - 10 = 540.
            float y = (grid.cellSize.y + grid.spacing.y) * friendList.Count - grid.spacing.y;
            parent.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        }
    }

    public void OnClickClose()
    {
        HeadInfoManager.Instance.isClickHead = false;
        Destroy(this.gameObject);
    }
}
