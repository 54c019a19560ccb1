using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reader for a system mail without attachment: the title at once, the text once the server has
/// sent it (ResetData).
/// </summary>
public class MailNormalOpenPanel : MonoBehaviour
{
    public Text Title;
    public Text Sender;
    public Text Content;
    private MailData data;

    public void InitData(MailData data)
    {
        this.data = data;
        Title.text = data.Item_MailTitle;
        Sender.text = data.Item_SendName;
        Content.text = string.Empty;
    }

    public void ResetData()
    {
        Content.text = data.Item_MailContent;
    }
}
