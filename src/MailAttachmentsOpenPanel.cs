using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// Reader for a system mail with attachment; GetAttachBtn claims it. The text and the attached
/// items show once the server has sent them (ResetData).
/// </summary>
public class MailAttachmentsOpenPanel : MonoBehaviour
{
    public Button GetAttachBtn;
    public Text Title;
    public Text Content;
    public Text Attachment;
    private MailData data;

    public void InitData(MailData data)
    {
        this.data = data;
        Title.text = data.Item_MailTitle;
        Content.text = string.Empty;
        Attachment.text = string.Empty;
    }

    public void ResetData()
    {
        Content.text = data.Item_MailContent;
        string items = string.Empty;
        for (int i = 0; data.Item_PropID != null && i < data.Item_PropID.Length; i++)
        {
            items += (i > 0 ? " " : string.Empty) + PropDataList.GetInstance().GetPropdata(data.Item_PropID[i]).Item_Name + " x" + data.Item_PropCount[i];
        }
        Attachment.text = items;
    }
}
