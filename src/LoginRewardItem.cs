/*
 * Shows one reward of a login day: the prop's icon, found by PropID in the prop list, and its
 * count as text.
 */
using UnityEngine;
using WelroTro;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class LoginRewardItem : MonoBehaviour {

    public Image Icon;
    public Text Num;
    RewardData data;

    public void Init(RewardData data)
    {
        this.data = data;
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(data.PropID).Item_IconFileName);
        // Native size is applied first, so the scale below shrinks the sprite from its own pixel
        // size.
        Icon.SetNativeSize();
        if (data.PropID == 111)//超大运气显示大一号
        {
            Icon.transform.localScale = new Vector3(0.58f, 0.58f, 1f);
        }
        Num.text = data.PropNum.ToString();
    }
}
