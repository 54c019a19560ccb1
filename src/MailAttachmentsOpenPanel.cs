using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reader for a system mail with attachment; GetAttachBtn claims it.
/// </summary>
public class MailAttachmentsOpenPanel : MonoBehaviour
{
    public Button GetAttachBtn;

    public void InitData(MailData data)
    {
        throw new NotImplementedException();
    }

    public void ResetData()
    {
        throw new NotImplementedException();
    }
}
