/// <summary>
/// A daily task: CurState 1 running, 2 reward claimable, 3 claimed.
/// </summary>
public class MyTaskData
{
    public int taskID;
    public int taskIndex;
    public int CurProgressValue;
    public int IsFinish;
    public int IsReceive;
    public int CurState;
    public int rewardID;
    public int rewardNum;
}
