using System;
using UnityEngine;

/// <summary>
/// Detail panel of the Chengqi activity tab.
/// </summary>
public class ActivityChengqiSmallPanel : MonoBehaviour
{
    public void Init(ActivityChengqiData data)
    {
        throw new NotImplementedException();
    }
}
