using System;
using UnityEngine;

/// <summary>
/// Floating damage numbers over the monster.
/// </summary>
public class AttackHPAnimationManager : MonoBehaviour
{
    public void ShowAttackHP(string text, int comboIndex, bool isDouble)
    {
        throw new NotImplementedException();
    }
}
