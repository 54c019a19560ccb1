using System;
using UnityEngine;

/// <summary>
/// Words shown in the middle of the battle screen.
/// </summary>
public class BattleMidWord : MonoBehaviour
{
    public void winWorld()
    {
        throw new NotImplementedException();
    }
}
