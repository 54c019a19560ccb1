using System;
using UnityEngine;

/// <summary>
/// The level goals shown before the battle starts.
/// </summary>
public class GoalsDialog : MonoBehaviour
{
    public BlockManager blockManager;
    public Action CallBck;
}
