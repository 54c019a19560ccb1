using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

/// <summary>
/// Shows the reward items of a won level and credits them.
/// </summary>
public class RewardItemMgr : MonoBehaviour
{
    /// <summary>
    /// The level's rewards of this kind (LevelScoreAndDrops.csv: prop ids and their counts, each
    /// joined by '|'), one item each under this object.
    /// </summary>
    public void InitRewards(int levelID, LevelScoreAndDropsData.RewardType rewardType, BattleLogic battleLogic)
    {
        LevelScoreAndDropsData data = LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(levelID);
        string ids = rewardType == LevelScoreAndDropsData.RewardType.Type_FristThreeStar ? data.firstThreeStarEnum : rewardType == LevelScoreAndDropsData.RewardType.Type_Fail ? data.failureEnum : data.normalWinEnum;
        string counts = rewardType == LevelScoreAndDropsData.RewardType.Type_FristThreeStar ? data.firstThreeStarRewardsCount : rewardType == LevelScoreAndDropsData.RewardType.Type_Fail ? data.failureRewardsCount : data.normalWinEnumRewardsCount;
        if (string.IsNullOrEmpty(ids))
        {
            return;
        }
        int[] propIDs = System.Array.ConvertAll(ids.Split('|'), int.Parse);
        int[] nums = System.Array.ConvertAll(counts.Split('|'), int.Parse);
        for (int i = 0; i < propIDs.Length; i++)
        {
            GameObject item = new GameObject("Reward_" + propIDs[i]);
            item.transform.SetParent(transform, false);
            item.AddComponent<Image>().sprite = WelrotroSprite.LoadSprite("Props_Icon_" + propIDs[i], "PublicTexture");
            item.AddComponent<Text>().text = PropDataList.GetInstance().GetPropdata(propIDs[i]).Item_Name + " x" + nums[i];
        }
        PlayerInfo.instance.AddInfoDataByPropID(propIDs, nums);
    }
}
