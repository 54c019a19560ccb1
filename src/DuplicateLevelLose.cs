using UnityEngine;

/// <summary>
/// Result board of a lost copy level: the stage is tried again, or the player goes back to the
/// copy map.
/// </summary>
public class DuplicateLevelLose : MonoBehaviour
{
    public BattleLogic battlelogic;

    public void OnClickRetry()
    {
        Destroy(gameObject);
        battlelogic.RestartCopyLevelBattle();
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
