/*
 * Keeps one avatar board per map level that has friends, and opens the friend popup when a board
 * is clicked. SetMapHead builds the boards for the current scene from scratch, and CompareFriend
 * then brings them up to date. CompareFriend turns boards of levels that lost their friends into
 * hidden spares in cacheList, and reuses those spares before instantiating new boards.
 * UpdateHeadInfo decides which boards are visible. isClickHead is set while a popup opened here is
 * up, and HeadInfo clears it on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeadInfoManager {

    public static HeadInfoManager _instance;
    public static HeadInfoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HeadInfoManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Maps a level number to the board shown on it. Each level has at most one board, since Add is
    /// only called for keys that are absent.
    /// </summary>
    private Dictionary<int, GameObject> headsByLevel = new Dictionary<int, GameObject>();
    /// <summary>
    /// Hidden boards kept for reuse. CompareFriend takes them from the front and adds them to the
    /// back.
    /// </summary>
    private List<GameObject> cacheList = new List<GameObject>();


	public void SetMapHead()
    {
        cacheList.Clear();
        headsByLevel.Clear();
        int index = ChangeScene.GetNowSceneIndex();
        // The scan runs from level index + 1 up to (index + 1) * 60. For scene index 0 that is
        // levels 1 to 60; for index 1 it is levels 2 to 120.
        int maxLevel = (index + 1) * 60 + 1;
        int firstLevel = index + 1;
        
        for (int i = firstLevel; i < maxLevel; i++)
        {
            Transform parent = ChangeScene.GetMainMapCell().GetLevelTransfrom(i);
            if (parent == null)
            {
                continue;
            }

            List<FriendData> list = FriendDataList.GetInstance().GetFriendDataByLevel(i);
            if (list.Count > 0)
            {

                GameObject prefab = Resources.Load("GameDialog/HeadBoard1") as GameObject;
                GameObject avatar = GameObject.Instantiate(prefab) as GameObject;
                if (parent != null)
                {
                    avatar.transform.SetParent(parent);
                }
                avatar.transform.localScale = new Vector3(0.325f, 0.35f, 0f);
                avatar.transform.localPosition = new Vector3(0f, 0.6f, 0f);
                avatar.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
                // Only the first friend returned for the level is shown on the board.
                avatar.GetComponent<HeadBoard>().Init(list[0].Item_Suid.ToString(), list[0].Item_IconFileName);
                headsByLevel.Add(i, avatar);
            }

        }
    }

    public void CompareFriend()
    {
        int index = ChangeScene.GetNowSceneIndex();
        int maxLevel = (index + 1) * 60 + 1;
        int firstLevel = index + 1;
        for (int i = firstLevel; i < maxLevel; i++)
        {
            Transform parent = ChangeScene.GetMainMapCell().GetLevelTransfrom(i);
            if (parent == null)
            {
                continue;
            }

            List<FriendData> list = FriendDataList.GetInstance().GetFriendDataByLevel(i);
            if (list.Count > 0)
            {
                if (headsByLevel.ContainsKey(i))//这个关卡存在头像插件
                {

                    HeadBoard head = headsByLevel[i].GetComponent<HeadBoard>();
                    if (head != null)
                    {
                        // A board is re-initialised only when the level's first friend has
                        // changed, so an unchanged board keeps its loaded image without
                        // downloading again.
                        if (!head.suid.Equals(list[0].Item_Suid.ToString()))
                        {
                            // Shown so its download can start; the caller's UpdateHeadInfo hides
                            // it again where it should stay hidden.
                            headsByLevel[i].SetActive(true);
                            head.Init(list[0].Item_Suid.ToString(), list[0].Item_IconFileName);
                        }
                    }
                }
                else
                {
                    GameObject avatar = null;
                    // A spare board is reused before a new one is instantiated. It is then
                    // reparented and reset below just like a new one.
                    if (cacheList.Count > 0)
                    {
                        avatar = cacheList[0];
                        avatar.SetActive(true);
                        cacheList.RemoveAt(0);
                    }
                    else
                    {
                        GameObject prefab = Resources.Load("GameDialog/HeadBoard1") as GameObject;
                        avatar = GameObject.Instantiate(prefab) as GameObject;
                    }
                    if (parent != null)
                    {
                        avatar.transform.SetParent(parent);
                    }
                    avatar.transform.localScale = new Vector3(0.325f, 0.35f, 0f);
                    avatar.transform.localPosition = new Vector3(0f, 0.6f, 0f);
                    avatar.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
                    avatar.GetComponent<HeadBoard>().Init(list[0].Item_Suid.ToString(), list[0].Item_IconFileName);
                    headsByLevel.Add(i, avatar);
                }

            }else{
                // The board is hidden and pooled rather than destroyed. It is removed from the map
                // so the level can get a board again later.
                if(headsByLevel.ContainsKey(i)){
                    GameObject avatar = headsByLevel[i];
                    avatar.SetActive(false);
                    cacheList.Add(avatar);
                    headsByLevel.Remove(i);
                }
            }
        }
    }

    public void UpdateHeadInfo(int level)
    {
        ArrayList levels = null;
        MainMapCell map = ChangeScene.GetMainMapCell();
        if (map != null)
        {
            levels =  map.GetShowGuideFunctionLevels();
        }

        // A board is hidden on the given level and on any level the map reports in its guide list,
        // and shown everywhere else. With no map, only the given level's board is hidden.
        foreach (int id in headsByLevel.Keys)
        {
            if (id == level)
            {
                headsByLevel[id].SetActive(false);
            }
            else if (levels != null && levels.Contains(id))
            {
                headsByLevel[id].SetActive(false);
            }
            else
            {
                headsByLevel[id].SetActive(true);
            }
        }
    }

    public void ClearList()
    {
        // Only the level map is emptied; the boards and the cacheList spares are left as they are.
        headsByLevel.Clear();
    }

    /// <summary>
    /// 点击关卡头像
    /// </summary>
    /// <param name="level"></param>
    public void ClickMapHead(int level)
    {
        isClickHead = true;
        Debug.Log("=================num=" + level);
        List<FriendData> list = FriendDataList.GetInstance().GetFriendDataByLevel(level);
        int length = list.Count;
        // An empty level opens no popup, and so leaves the flag clear.
        if (length <= 0)
        {
            isClickHead = false;
            return;
        }
        GameObject prefab = null;
        // One to three friends choose a popup prefab by count, HeadInfo1 to HeadInfo3. More than
        // three share HeadInfo4, so 5 friends load GameDialog/HeadInfo4.
        if (length > 0 && length <= 3)
        {
            prefab = Resources.Load("GameDialog/HeadInfo" + length) as GameObject;
        }
        else if (length > 3)
        {
            prefab = Resources.Load("GameDialog/HeadInfo4") as GameObject;
        }
        GameObject popup = GameObject.Instantiate(prefab) as GameObject;
        Transform parent = GameObject.Find("CanvasMainMap").transform;
        if (parent != null)
        {
            popup.transform.SetParent(parent);
        }
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localEulerAngles = Vector3.zero;

        HeadInfo info = popup.GetComponent<HeadInfo>();
        info.SetItem(list);
    }
    
    public bool isClickHead;
    /// <summary>
    /// 点击道具
    /// </summary>
    public void ClickMapElement(int num)
    {
        // Opens the single-entry popup without calling SetItem, so no friend rows are added. The
        // flag stays set until the popup's close handler clears it.
        isClickHead = true;
        GameObject prefab = Resources.Load("GameDialog/HeadInfo1") as GameObject;
        GameObject popup = GameObject.Instantiate(prefab) as GameObject;
        Transform parent = GameObject.Find("CanvasMainMap").transform;
        if (parent != null)
        {
            popup.transform.SetParent(parent);
        }
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localEulerAngles = Vector3.zero;
    }
}
