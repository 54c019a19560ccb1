/// <summary>
/// One achievement reward: the prop ID and its count.
/// </summary>
public class AchievementBiao
{
    public int achievementReward;
    public int achievementParamenter;
}
