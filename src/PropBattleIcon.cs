/*
 * Shows a prop's icon on the left or the right depending on type. Type 1 shows the left holder and
 * type 2 the right; any other type changes neither side.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;

public class PropBattleIcon : MonoBehaviour
{
    public Image LeftIcon;

    public Image RightIcon;

    public Image whiteIcon;

    public GameObject animation;

    public void Init(int type, int itemid)
    {
        var data = PropDataList.GetInstance().GetPropdata(itemid);
        if (data == null)
        {
            // Nothing is changed when the ID has no prop data, including the white icon and
            // animation.
            return;
        }
        // Props 2 and 3 hide the white overlay and the animation; every other ID shows them.
        if (itemid==3||itemid==2)
        {
            whiteIcon.gameObject.SetActive(false);
            animation.gameObject.SetActive(false);

        }
        else
        {
            whiteIcon.gameObject.SetActive(true);
            animation.gameObject.SetActive(true);
        }
        if (type == 1)
        {
            LeftIcon.transform.parent.gameObject.SetActive(true);
            RightIcon.transform.parent.gameObject.SetActive(false);
            // The sprite path is Texture/PropIcon/ followed by the prop's icon file name, the same
            // path PropsInfo and UsePropButton use.
            LeftIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
        }
        else if (type == 2)
        {
            LeftIcon.transform.parent.gameObject.SetActive(false);
            RightIcon.transform.parent.gameObject.SetActive(true);
            RightIcon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
        }
    }
}
