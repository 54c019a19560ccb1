/*
 * One row of the recommended-friend list. It holds the HttpFriendData it shows, writes that
 * player's ID into promptInfo, and sends an add-friend request for it when the invite button is
 * clicked.
 */
using UnityEngine;
using WelroTro.HttpCommand.Data;
using WelroTro;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
using WelroTro.HttpCommand;

/// <summary>
/// 朋友
/// </summary>
public class RecommendFriendOnes : ScrollCell
{
    /// <summary>
    /// 初始化数据
    /// </summary>
    public HttpFriendData friendData;
    public Text promptInfo;
    public Button inviteBtn;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void IndexChange(int indexCell_)
    {
        // Indexes past the end of addFriendList are ignored and the row keeps its previous data.
        // For example, with 3 entries, index 3 returns at once.
        if (indexCell_ > HttpFriendDataList.GetInstance().addFriendList.Count - 1)
        {
            return;
        }
        friendData = (HttpFriendData)HttpFriendDataList.GetInstance().addFriendList[indexCell_];
        ReloadShow();
    }

    /// <summary>
    /// 重新加载显示记录
    /// </summary>
    public void ReloadShow()
    {
        promptInfo.text = "请求添加playerID:" + friendData.playerID + "为好友";
    }

    /// <summary>
    /// 增加相应好友
    /// </summary>
    public void ClickInviteFriend()
    {
        LinesGameHttp.GetInstance().AddFriend(null, PlayerInfo.instance.playerData.playerID, friendData.playerID);
        // The request carries no completion callback, and the button is hidden at once, so this
        // row offers no second invite.
        inviteBtn.gameObject.SetActive(false);
    }
}
