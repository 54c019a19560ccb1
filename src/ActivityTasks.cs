/*
 * Lazily created single instance that holds day, icon, number, flag and day-list fields, with no
 * logic beyond GetInstance.
 */
using System.Collections;
using WelroTro.Data;

public class ActivityTasks
{
    private static ActivityTasks _instance = null;

    public int day;


    public string[] propicon;
    public string[] number;

    public bool yes_no;
    public ArrayList SilpDays;

    public static ActivityTasks GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityTasks();
        }
        return _instance;
    }

}
