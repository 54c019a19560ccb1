using System;
using UnityEngine;

/// <summary>
/// Converts scene positions to UI positions.
/// </summary>
public class UGUI3DTo2D
{
    public Vector3 WorldGetUIPos(Vector3 worldPos)
    {
        throw new NotImplementedException();
    }
}
