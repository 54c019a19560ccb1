using System;
using UnityEngine;

/// <summary>
/// Starts the flights of the leftover-move rewards after a win.
/// </summary>
public class WinRoundStartAni : MonoBehaviour
{
    public void AddFlyDelay()
    {
        throw new NotImplementedException();
    }
}
