using UnityEngine;

/// <summary>
/// Turns a point of the screen-space canvas into a screen point in front of a camera.
/// </summary>
public class TestChangeSpriteASD : MonoBehaviour
{
    public float distance = 10f;

    public Vector3 CanvasToScreen(Vector3 canvasPos)
    {
        return new Vector3(canvasPos.x, canvasPos.y, distance);
    }
}
