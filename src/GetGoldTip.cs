using System;
using UnityEngine;

/// <summary>
/// Dialog shown when gold is short; closing it runs the given callback.
/// </summary>
public class GetGoldTip : MonoBehaviour
{
    public void Init(Transform parent, sweepstake1.CloseGoldUI closeCallBack)
    {
        throw new NotImplementedException();
    }
}
