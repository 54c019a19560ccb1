/*
 * Holds one shared, lazily created list of activity records that any caller can read or change.
 */
using System.Collections.Generic;

public class ActivityDataList
{
    private static ActivityDataList _instance;

    public static ActivityDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityDataList();
        }
        return _instance;
    }

    public List<ActivityData> ActivityList = new List<ActivityData>();
}
