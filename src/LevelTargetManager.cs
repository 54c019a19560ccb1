/*
 * Tracks how many of each target kind remain. Start copies the positive counts from the current
 * level's data. SubTargetNum lowers them as the battle reports progress. The call that empties the
 * last count tells BattleLogic the targets are complete.
 */
using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.Level;

/// <summary>
/// The level targets and how many of each are left; the level is won when none is left.
/// </summary>
public class LevelTargetManager : MonoBehaviour
{
    public BattleLogic battleLogic;
    private Dictionary<LevelTarget.TargetType, int> targets = new Dictionary<LevelTarget.TargetType, int>();

    void Start()
    {
        // battleLogic and its current level data must be set before this component's Start runs.
        LevelManagerData level = battleLogic.currentLevelData.levelManager;
        AddTarget(LevelTarget.TargetType.TargetMonster, level.misMonster);
        AddTarget(LevelTarget.TargetType.TargetBlue, level.misBlue);
        AddTarget(LevelTarget.TargetType.TargetRed, level.misRed);
        AddTarget(LevelTarget.TargetType.TargetYellow, level.misYellow);
        AddTarget(LevelTarget.TargetType.TargetPurple, level.misPurple);
        AddTarget(LevelTarget.TargetType.TargetGreen, level.misGreen);
        AddTarget(LevelTarget.TargetType.TargetBox, level.misBox);
        AddTarget(LevelTarget.TargetType.TargetDiamond, level.misDiamond);
        AddTarget(LevelTarget.TargetType.TargetBomb, level.misBomb);
    }

    void AddTarget(LevelTarget.TargetType type, int num)
    {
        // Zero or negative counts are left out, so that kind is never a target and reports about
        // it are ignored.
        if (num > 0)
        {
            targets[type] = num;
        }
    }

    public void SubTargetNum(LevelTarget.TargetType type, int num = 1)
    {
        // Reports for a kind that is not a target, or is already at zero, do nothing; this also
        // makes TargetComplete fire only once.
        if (!targets.ContainsKey(type) || targets[type] <= 0)
        {
            return;
        }
        // Clamps at zero: with Blue at 3, SubTargetNum(Blue, 5) leaves 0, and TargetComplete is
        // called only if every other target is also 0.
        targets[type] = Mathf.Max(targets[type] - num, 0);
        foreach (int left in targets.Values)
        {
            if (left > 0)
            {
                return;
            }
        }
        battleLogic.TargetComplete();
    }
}
