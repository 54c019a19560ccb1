using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A daily task row of the task list.
/// </summary>
public class TaskItem : MonoBehaviour
{
    public Button btn;
    public MyTaskData data;

    public void InitItemData(MyTaskData data)
    {
        throw new NotImplementedException();
    }

    public void OnFinishState()
    {
        throw new NotImplementedException();
    }
}
