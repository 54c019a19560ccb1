using System.Collections.Generic;

/// <summary>
/// One day of the cumulative login reward: curState 1 claimable, 2 claimed.
/// </summary>
public class LoginRewardData
{
    public int DayID;
    public int curState;
    public List<RewardData> LoginRewardDatas;

    public LoginRewardData()
    {
        LoginRewardDatas = new List<RewardData>();
    }
}
