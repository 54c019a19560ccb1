/*
 * Fills one sign-in slot from its SignData: reward icon from the prop table, reward count, and the
 * finished mark.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

/// <summary>
/// One day of the sign-in list.
/// </summary>
public class SignItem : MonoBehaviour
{
    public Button btn;
    public SignData data;
    public Image Icon;
    public Text Num;
    public GameObject FinishIcon;

    public void InitItemData(SignData data)
    {
        this.data = data;
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(data.PropID).Item_IconFileName);
        Num.text = data.PropNum.ToString();
        // The finished mark shows only when State is 3; OnFinishState shows it without changing
        // data.State.
        FinishIcon.SetActive(data.State == 3);
    }

    public void OnFinishState()
    {
        FinishIcon.SetActive(true);
    }
}
