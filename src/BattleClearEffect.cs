using System;
using UnityEngine;

/// <summary>
/// The level-clear effect; calls back when it ends.
/// </summary>
public class BattleClearEffect : MonoBehaviour
{
    public void ShowClearEffect(Action callBack)
    {
        throw new NotImplementedException();
    }
}
