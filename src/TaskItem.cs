/*
 * Fills one row from a MyTaskData: icon of the rewardID prop, reward count, current progress value
 * and a finished mark.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

/// <summary>
/// A daily task row of the task list.
/// </summary>
public class TaskItem : MonoBehaviour
{
    public Button btn;
    public MyTaskData data;
    public Image Icon;
    public Text Num;
    public Text Progress;
    public GameObject FinishIcon;

    public void InitItemData(MyTaskData data)
    {
        this.data = data;
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(data.rewardID).Item_IconFileName);
        Num.text = data.rewardNum.ToString();
        Progress.text = data.CurProgressValue.ToString();
        // CurState 3 alone shows the mark at setup; OnFinishState shows it later while
        // data.CurState stays as it was.
        FinishIcon.SetActive(data.CurState == 3);
    }

    public void OnFinishState()
    {
        FinishIcon.SetActive(true);
    }
}
