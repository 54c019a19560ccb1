using UnityEngine;

/// <summary>
/// Turns a point of the 3D scene into the UI point over it (screen-space UI).
/// </summary>
public class UGUI3DTo2D
{
    public Vector3 WorldGetUIPos(Vector3 worldPos)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(worldPos);
        return new Vector3(screen.x, screen.y, 0);
    }
}
