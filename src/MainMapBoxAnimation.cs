using System;
using UnityEngine;

/// <summary>
/// The folding box of function buttons on the main map.
/// </summary>
public class MainMapBoxAnimation : MonoBehaviour
{
    public void ShowButtons()
    {
        throw new NotImplementedException();
    }
}
