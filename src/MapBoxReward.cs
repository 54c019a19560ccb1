/*
 * Runs one star-box panel. InitWithID recounts the player's stars, loads the box, updates its
 * state against that count, and builds the star text and reward lines. The receive button checks
 * that state and asks the box manager to claim the box. On success, the callback grants the
 * rewards locally and shows them. InitWithID must run before either button, since both read box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

/// <summary>
/// The star-box reward board of the big map: the box's rewards (starbox.csv) and the stars it
/// needs against the player's; a box with enough stars is claimed on the server, once.
/// </summary>
public class MapBoxReward : MonoBehaviour
{
    public Text starText;
    public Transform rewardParent;
    private MapBoxRewardPlayerData box;

    public void InitWithID(int boxID)
    {
        MapBoxRewardPlayerDataManager manager = MapBoxRewardPlayerDataManager.GetInstance();
        manager.CheckPlayerStarNumber();
        box = manager.GetData(boxID);
        box.CheckBoxStatueWithStart(manager.playerStarNumber);
        // Shows stars owned over stars needed, for example 12/30.
        starText.text = manager.playerStarNumber + "/" + box.boxRewardData.needStar;
        foreach (AwardData award in box.boxRewardData.awardList)
        {
            GameObject item = new GameObject("Reward_" + award.PropID);
            item.transform.SetParent(rewardParent, false);
            item.AddComponent<Text>().text = PropDataList.GetInstance().GetPropdata(award.PropID).Item_Name + " x" + award.PropNum;
        }
    }

    public void OnClickReceive()
    {
        if (box.boxStatue == MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueReceived)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("宝箱已领取", "PlayerInfoUICanvas");
            return;
        }
        // Both refusals show a prompt on the PlayerInfoUICanvas canvas and send nothing to the
        // server.
        if (box.boxStatue == MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueUnable)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("星星不足", "PlayerInfoUICanvas");
            return;
        }
        MapBoxRewardPlayerDataManager.GetInstance().ReceviedPlayerBoxReward(ReceiveCallBack, box.boxID);
    }

    void ReceiveCallBack(bool isSuccess)
    {
        // A failed claim changes nothing, so the player can try again.
        if (!isSuccess)
        {
            return;
        }
        // The state is set to received before granting, so any later tap gets the already-received
        // prompt instead of another claim.
        box.SetStatue(MapBoxRewardPlayerData.MapBoxRewardStatue.MapBoxRewardStatueReceived);
        List<AwardData> awards = box.boxRewardData.awardList;
        foreach (AwardData award in awards)
        {
            PlayerInfo.instance.AddInfoDataByPropID(award.PropID, award.PropNum);
        }
        // The award panel is placed under this board's transform, so destroying the board with
        // OnClickClose also removes it.
        AwardManager.GetInstance().ShowAward(awards, transform);
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
