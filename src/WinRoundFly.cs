using UnityEngine;
using WelroTro.Data.Level;

/// <summary>
/// One leftover move flying from the moves counter onto a block: the block goes, the move is used
/// and scores the level's step score.
/// </summary>
public class WinRoundFly : MonoBehaviour
{
    public delegate void FlyDelegate();
    public FlyDelegate delFly;
    public float flyTime = 0.3f;

    private Block target;
    private Vector3 from;
    private float time;

    public void SetFlyInfo(Block targetBlock, Vector3 rootPos, int flyIndex)
    {
        target = targetBlock;
        from = rootPos;
        transform.position = rootPos;
        name = "WinRoundFly" + flyIndex;
    }

    void Update()
    {
        time += Time.deltaTime;
        transform.position = Vector3.Lerp(from, target.transform.position, time / flyTime);
        if (time < flyTime)
        {
            return;
        }
        BlockManager blockManager = target.blockManager;
        blockManager.roundIndex++;
        blockManager.attackIndex++;
        blockManager.battleLogic.AddStepSocre(LevelScoreAndDropsDataList.GetInstance().GetLevelScoreDataForLevelId(blockManager.battleLogic.currentLevelData.levelManager.levelID).stepSCore);
        target.BeAttack(1, false, blockManager.attackIndex);
        Destroy(gameObject);
        delFly();
    }
}
