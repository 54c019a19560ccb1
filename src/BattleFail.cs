using UnityEngine;
using WelroTro.Data.Level;
using WelroTro.Data.PlayerData;

/// <summary>
/// Result board of a lost level: the attempt is recorded; the player goes back to the map, or
/// tries again from the level's entry dialog.
/// </summary>
public class BattleFail : MonoBehaviour
{
    public BattleLogic battleLogic;

    void Start()
    {
        battleLogic = BlockManager.GetBlockManager().battleLogic;
        LevelManagerData level = battleLogic.currentLevelData.levelManager;
        LevelRecordDataList.GetInstance().AddLevelRecordData(level.levelID, battleLogic.totalScore, battleLogic.levelStar, 2, level.levelCostEnergy,
            battleLogic.battleRewardDiamonds, battleLogic.battleRewardGerms, battleLogic.battleRewardVirus, battleLogic.dateTime);
        TDGAMission.OnFailed(level.levelID.ToString(), "步数用完");
    }

    public void OnClickBack()
    {
        MainMap_Change.changeInstance.Map1();
        MainMap_Change.changeInstance.playerInfo.VisibleInfoShow();
        MainMap_Change.DestoryBattleScene();
        battleLogic.RemoveUseAssetName();
        LinesDefine.GameState = 0;
        PlayerInfo.instance.Synchronous();
    }

    public void OnClickRetry()
    {
        OnClickBack();
        MainMap_Change.changeInstance.AttackPrepare(battleLogic.currentLevelData.levelManager.levelID);
    }
}
