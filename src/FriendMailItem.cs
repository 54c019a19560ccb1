using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friend mail list, with its ignore, accept and agree buttons.
/// </summary>
public class FriendMailItem : MonoBehaviour
{
    public FriendMailData data;
    public Button IgnoreBtn;
    public Button GetBtn;
    public Button AgreeBtn;
    public Text Name;
    public Text Content;
    public PlayerIcon Icon;

    /// <summary>
    /// Energy a friend sent can be received; a friend's request for energy can be agreed to.
    /// </summary>
    public void InitItemData(FriendMailData data)
    {
        this.data = data;
        Name.text = data.Friend.Item_Name;
        Content.text = data.Item_MailContent;
        Icon.ShowPlayerIcon(data.Friend.Item_Suid.ToString(), data.Friend.Item_IconFileName);
        GetBtn.gameObject.SetActive(data.Item_MailStatus == MailData.MailState.State_SendMe);
        AgreeBtn.gameObject.SetActive(data.Item_MailStatus == MailData.MailState.State_RequestMe);
    }
}
