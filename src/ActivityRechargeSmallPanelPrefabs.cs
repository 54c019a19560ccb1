/*
 * Implements the phone-number form opened by ActivityRechargeSmallPanel. Submit checks both
 * entered numbers and posts them with the player ID to the server. On a status-1 reply, Succeed
 * closes the form and switches the owning panel to its finished state. activel must be set before
 * Submit, because Succeed writes to it.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
public class ActivityRechargeSmallPanelPrefabs : MonoBehaviour {
    public Text Photo1;
    public Text Photo2;
    public Text Tips;


    [HideInInspector]
    public string Phototext1;

    public string Phototext2;

    [HideInInspector]
    public ActivityRechargeSmallPanel activel;

    // Use this for initialization
    void Start()
    {
        NetLoading.GetInstance().EndLoading();
    }

    // Update is called once per frame
    void Update()
    {

    }
    //提交
    public void Submit()
    {
        Phototext1 = Photo1.text;
        Phototext2 = Photo2.text;
        // Only the lengths are checked. Both fields must hold exactly 11 characters; otherwise a
        // red tip is shown and nothing is sent.
        if (Phototext1.Length == 11 && Phototext2.Length== 11)
        {
            RechargeNumberByPHP(SubmitCallBack);
            NetLoading.GetInstance().ShowLoading();
        }
        else
        {
            Tips.text = "<color=#f12103>请输入11位数字</color>";
        }

    }

    public void RechargeNumberByPHP(CommandDelegateGameCallBack gameEventCallBack)
    {
        HttpFormData httpFormData = new HttpFormData();
        httpFormData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
        // The first field is sent as mobile and the second as verifyMobile.
        httpFormData.AddField("mobile", Phototext1);
        httpFormData.AddField("verifyMobile", Phototext2);
        HttpCommandByPhp httpCommandByPhp = new HttpCommandByPhp();
        httpCommandByPhp.HttpCommandByPHP(RechargeNumberByPHPCallBack, gameEventCallBack, "PlayerActivityUserAction/addActivityUser/", httpFormData);
    }

    void SubmitCallBack(bool isSuc)
    {

    }

    /// <summary>
    /// Status 1 leads to Succeed. Any other status shows a prompt and clears both fields, and a
    /// failed request changes nothing. The loading indicator is ended in every case.
    /// </summary>
    public void RechargeNumberByPHPCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
    {
        if (isSuccess)
        {

            Debug.Log("UseShopByPHPCallBack ===" + result);
            JsonData root = JsonMapper.ToObject(result);
            int status = (int)root["status"];
            if (status == 1)
            {
                Succeed();
            }
            else
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("输入错误，请输入正确的手机号码", "PlayerInfoUICanvas");
                Photo1.text = null;
                Photo2.text = null;
            }
        }
        else
        {
        }
        NetLoading.GetInstance().EndLoading();

    }


    public void Succeed()
    {
        // Destroy takes effect at the end of the frame, so the lines after it still run.
        DestiryThis();
        activel.typle = 2;
        activel.data.Activity_IsFinish = 2;
        activel.UIChange();
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
    }

    public void DestiryThis()
    {
        Destroy(this.gameObject);
        // Releases the usage name that LoadPhoneForm registered for this bundle.
        AssetResources.instance.RemoveUseAsseteName("activity/ActivityRechargeSmallPanelPrefabs");
    }
}
