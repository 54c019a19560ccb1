using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the system mail list.
/// </summary>
public class MailItem : MonoBehaviour
{
    public MailData data;
    public Button btn;

    public void InitItemData(MailData data)
    {
        throw new NotImplementedException();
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
    }
}
