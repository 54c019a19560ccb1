using UnityEngine;
using UnityEngine.UI;
using WelroTro;

/// <summary>
/// Detail panel of the Chengqi activity tab: its picture and description.
/// </summary>
public class ActivityChengqiSmallPanel : MonoBehaviour
{
    public Image bg;
    public Text Description;

    public void Init(ActivityChengqiData data)
    {
        bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
        Description.text = data.Activity_Description;
        TalkDataManager.getInstance().TalkData(data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
    }
}
