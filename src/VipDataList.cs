/*
 * Keeps one shared, lazily created set of level, experience and reward-claim values, plus
 * month-card records.
 */
using System.Collections.Generic;

public class VipDataList
{
    private static VipDataList _instance;

    public static VipDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new VipDataList();
        }
        return _instance;
    }

    public int CurLv;
    public float CurExValue;
    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public int[] ReceiveReward = new int[0];
    public bool isReceive;
    public int NormalMonlythReceiveReward;
    public int SeniorMonlythReceiveReward;

    private List<MyMonthlyData> myMonthlyList = new List<MyMonthlyData>();

    /// <summary>
    /// Records the month card with this id, or updates the one already recorded.
    /// </summary>
    public MyMonthlyData AddMyMonthlyDataByID(int id, int leftDays)
    {
        MyMonthlyData data = null;
        // Linear search by ID, where the first match wins; calling with id 2 and 30, then with id
        // 2 and 29, leaves one record with LeftDays 29.
        for (int i = 0; i < myMonthlyList.Count; i++)
        {
            if (myMonthlyList[i].ID == id)
            {
                data = myMonthlyList[i];
                break;
            }
        }
        if (data == null)
        {
            data = new MyMonthlyData();
            data.ID = id;
            myMonthlyList.Add(data);
        }
        // LeftDays is written for both new and existing records, and the record itself is
        // returned, so the caller can change it further.
        data.LeftDays = leftDays;
        return data;
    }
}
