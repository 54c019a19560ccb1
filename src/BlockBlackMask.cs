using UnityEngine;

/// <summary>
/// Dark cover over the board.
/// </summary>
public class BlockBlackMask : MonoBehaviour
{
    public void ChangeShowHidden(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
