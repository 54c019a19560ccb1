using System;
using UnityEngine;

/// <summary>
/// Score and star bar of the battle screen.
/// </summary>
public class BattleSencesAddress : MonoBehaviour
{
    public void SetScoreUIVisible(bool isVisible)
    {
        throw new NotImplementedException();
    }

    public void ShowStarProgress(float progress, int star)
    {
        throw new NotImplementedException();
    }
}
