using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// Dialog shown when gold is short; closing it runs the given callback.
/// </summary>
public class GetGoldTip : MonoBehaviour
{
    public Text tipText;

    private sweepstake1.CloseGoldUI closeGoldUI;

    public void Init(Transform parent, sweepstake1.CloseGoldUI closeCallBack)
    {
        closeGoldUI = closeCallBack;
        tipText.text = "金币不足！当前金币：" + PlayerInfo.instance.playerData.playerGolds;
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
        closeGoldUI();
    }
}
