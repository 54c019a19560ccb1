/// <summary>
/// Leaderboard tab: 0 friends, 1 national.
/// </summary>
public enum RankType
{
    Type_Friend = 0,
    Type_Country = 1
}
