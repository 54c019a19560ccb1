using UnityEngine;
using UnityEngine.UI;
using WelroTro;

/// <summary>
/// One row of the system mail list.
/// </summary>
public class MailItem : MonoBehaviour
{
    public MailData data;
    public Button btn;
    public Text Title;
    public Text Time;
    public Image Icon;

    public void InitItemData(MailData data)
    {
        this.data = data;
        Title.text = data.Item_MailTitle;
        Time.text = data.Item_CreateTime;
        Icon.sprite = WelrotroSprite.LoadSprite(data.GetIconFileName());
    }

    /// <summary>
    /// Marks the mail read: unread plain mail becomes opened plain mail, unread mail with an
    /// attachment becomes opened attachment mail.
    /// </summary>
    public void ItemOpen()
    {
        if (data.Item_MailStatus == MailData.MailState.State_Normal)
        {
            data.Item_MailStatus = MailData.MailState.State_NormalOpen;
        }
        else if (data.Item_MailStatus == MailData.MailState.State_Add)
        {
            data.Item_MailStatus = MailData.MailState.State_AddOpen;
        }
        Icon.sprite = WelrotroSprite.LoadSprite(data.GetIconFileName());
    }
}
