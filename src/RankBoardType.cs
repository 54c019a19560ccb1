/// <summary>
/// Result screen a leaderboard sits on; it decides where the battle score comes from.
/// </summary>
public enum RankBoardType
{
    Type_BattleWin,
    Type_BattleLose
}
