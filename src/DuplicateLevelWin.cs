using UnityEngine;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

/// <summary>
/// Result board of a won copy level: the stage is recorded as passed (with the extra reward of
/// its stage, if it has one) and synced, its rewards shown and credited; the player goes on to
/// the next stage or back to the copy map.
/// </summary>
public class DuplicateLevelWin : MonoBehaviour
{
    public BattleLogic battlelogic;
    public RewardItemMgr rewards;

    void Start()
    {
        int levelID = battlelogic.currentLevelData.levelManager.levelID;
        rewards.InitRewards(levelID, LevelScoreAndDropsData.RewardType.Type_NormalWin, battlelogic);
        RewardData extra = CopyBattleManager.GetInstance().GetExtraReward(CopyBattleManager.GetInstance().LevelIdToCopyID(levelID).ToString());
        if (extra != null)
        {
            PlayerInfo.instance.AddInfoDataByPropID(extra.PropID, extra.PropNum);
        }
        LevelRecordDataList.GetInstance().AddCopyLevelRecordData(levelID, 1, extra == null ? "-1" : extra.PropID + "|" + extra.PropNum);
        PlayerInfo.instance.Synchronous();
    }

    public void OnClickNext()
    {
        if (LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(battlelogic.currentLevelData.levelManager.levelID + 1) == null)
        {
            OnClickBack();
            return;
        }
        Destroy(gameObject);
        battlelogic.RestartNextLevelBattle();
    }

    public void OnClickBack()
    {
        Destroy(gameObject);
        MainMap_Change.DestoryBattleScene();
        battlelogic.RemoveUseAssetName();
        LinesDefine.GameState = 0;
        CopyBattleManager.GetInstance().ShowOrHideCopyLevel(true);
    }
}
