/*
 * One shared, lazily created ArrayList that any caller can fill or read.
 */
using System.Collections;

public class TaskDataList
{
    private static TaskDataList _instance;

    public static TaskDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TaskDataList();
        }
        return _instance;
    }

    public ArrayList MyTaskList = new ArrayList();
}
