using System;
using UnityEngine;

/// <summary>
/// Converts canvas positions to screen positions.
/// </summary>
public class TestChangeSpriteASD : MonoBehaviour
{
    public Vector3 CanvasToScreen(Vector3 canvasPos)
    {
        throw new NotImplementedException();
    }
}
