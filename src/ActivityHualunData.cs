using System.Collections.Generic;

/// <summary>
/// Sign-in activity: days signed and the reward of each day.
/// </summary>
public class ActivityHualunData : ActivityData
{
    public int signDayNum;
    public List<SignData> SignRewardDatas = new List<SignData>();
    public int signDayMax
    {
        get { return SignRewardDatas.Count; }
    }
}
