using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fixed first slot of the task list (task 100).
/// </summary>
public class TaskFristItem : MonoBehaviour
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
