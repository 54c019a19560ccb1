/*
 * Shows recommended friends. GetRecommendFriendList asks LinesGameHttp for the list and passes
 * ShowFriend as its callback, and ShowFriend fills a grid from HttpFriendDataList.addFriendList.
 * Existing rows are reused, missing rows are cloned from the ScrollCell template, and rows beyond
 * the list length are destroyed.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro;
using WelroTro.HttpCommand.Data;

/// <summary>
/// 检索好友推荐列表类
/// </summary>
public class RecommendFriendList : MonoBehaviour
{
    public Transform friendOnesTrans;
    public Transform friendOnesParentTrans;

    // Use this for initialization
    void Start()
    {
        WelrotroLog.Debug("" + friendOnesParentTrans);
        WelrotroLog.Debug("" + friendOnesTrans);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 切换该好友推荐列表的显示
    /// </summary>
    public void ClickExitButton()
    {
        transform.gameObject.SetActive(!transform.gameObject.activeSelf);
    }

    /// <summary>
    /// 重载显示信息
    /// </summary>
    public void ClickReloadButton()
    {
        GetRecommendFriendList();
    }

    /// <summary>
    /// 获得好友推荐列表
    /// </summary>
    public void GetRecommendFriendList()
    {
        LinesGameHttp.GetInstance().GetAddFriend(ShowFriend, PlayerInfo.instance.playerData.playerID);
    }

    public void ShowFriend()
    {
        ArrayList addFriendList = HttpFriendDataList.GetInstance().addFriendList;
        if (addFriendList == null)
        {
            return;
        }

        // Both fields are looked up from the hierarchy on every call, replacing whatever they held
        // before.
        friendOnesTrans = transform.FindChild("ScrollCell");
        friendOnesParentTrans = transform.FindChild("ScrollView").FindChild("ScrollGril");

        // For example, 7 rows and 4 friends give 3 surplus rows, so children 4 to 6 are destroyed.
        // With fewer rows than friends, nothing is destroyed. Destroy takes effect only at the end
        // of the frame, so childCount does not change while the loops below run.
        int rowNum = friendOnesParentTrans.childCount - addFriendList.Count;
        rowNum = Mathf.Max(0, rowNum);
        for (int i = friendOnesParentTrans.childCount - rowNum; i < friendOnesParentTrans.childCount; i++)
        {
            Destroy(friendOnesParentTrans.GetChild(i).gameObject);
        }
        rowNum = addFriendList.Count;
        // Only the first 10 friends get rows. With 25 friends, 10 rows are filled while the grid
        // below is given the full count of 25.
        rowNum = Mathf.Min(10, rowNum);
        for (int i = 0; i < rowNum; i++)
        {
            // A clone is activated explicitly after its data is set. A reused row keeps whatever
            // active state it already has.
            if (i >= friendOnesParentTrans.childCount)
            {
                //没有的话  则克隆一份
                Transform friendOnesOneInstance = Instantiate(friendOnesTrans) as Transform;
                friendOnesOneInstance.parent = friendOnesParentTrans;
                friendOnesOneInstance.localScale = new Vector3(1f, 1f, 1f);
                RecommendFriendOnes recommendFriendOnesScript = friendOnesOneInstance.GetComponent<RecommendFriendOnes>();
                recommendFriendOnesScript.friendData = (HttpFriendData)addFriendList[i];
                recommendFriendOnesScript.ReloadShow();
                friendOnesOneInstance.gameObject.SetActive(true);
            }
            else
            {
                //有的话  则获得后读取
                Transform friendOnesOneInstance = friendOnesParentTrans.GetChild(i);
                RecommendFriendOnes recommendFriendOnesScript = friendOnesOneInstance.GetComponent<RecommendFriendOnes>();
                recommendFriendOnesScript.friendData = (HttpFriendData)addFriendList[i];
                recommendFriendOnesScript.ReloadShow();
            }

        }
        FriendListGrid gridClass = friendOnesParentTrans.GetComponent<FriendListGrid>();
        gridClass.showMaxNum = addFriendList.Count;
    }
}
