using UnityEngine;

/// <summary>
/// Moves an object towards targetPos in speed seconds.
/// </summary>
public class MoveAni : MonoBehaviour
{
    public delegate void MoveDelegate();

    public Vector3 targetPos;
    public float speed;
    public float moveX;
    public float moveY;

    public virtual void InitMove()
    {
        moveX = (targetPos.x - transform.localPosition.x) / speed;
        moveY = (targetPos.y - transform.localPosition.y) / speed;
    }
}
