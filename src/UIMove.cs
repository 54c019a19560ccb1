using UnityEngine;

/// <summary>
/// Limits of the win board's vertical move.
/// </summary>
public class UIMove : MonoBehaviour
{
    public Transform TopMoveLimit;
    public Transform BottomMoveLimit;
}
