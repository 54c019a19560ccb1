using System.Collections.Generic;

/// <summary>
/// Sign-in activity: days signed and the reward of each day.
/// </summary>
public class ActivityHualunData : ActivityData
{
    public int signDayNum;
    public int signDayMax;
    public List<SignData> SignRewardDatas = new List<SignData>();
}
