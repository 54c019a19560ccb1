/*
 * An activity that adds a login-reward list, which starts empty.
 */
using System.Collections.Generic;

public class ActivityLoginRewardData : ActivityData
{
    public List<LoginRewardData> LoginRewardDatas = new List<LoginRewardData>();
}
