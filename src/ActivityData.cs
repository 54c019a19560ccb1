/// <summary>
/// One entry of the events centre, from "PlayerShopAction/getActivitList/".
/// </summary>
public class ActivityData
{
    /// <summary>
    /// The server's "Type" numbers; Type_Shop marks goods listed beside the activities.
    /// </summary>
    public enum ActivityType
    {
        Type_Chengqi = 1,
        Type_Hualun = 2,
        Type_Task = 3,
        Type_Recharge = 4,
        Type_Monthly = 5,
        Type_Login = 6,
        Type_ShakeTree = 7,
        Type_Notice = 8,
        Type_Shop = 9,
    }

    public int Activity_ID;
    public ActivityType Activity_Type;
    public string Activity_Name;
    public string Activity_Description;
    public string Activity_FunButtonText;
    public string Activity_OpenURL;
    public int Activity_Status;
    public int Activity_IsFinish;
    public bool Activity_IsShowRed;
    public string Activity_ImageFileName;
    public string Activity_IconFileName;
    public string Activity_PrefabFilaName;
}
