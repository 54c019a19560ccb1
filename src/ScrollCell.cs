using UnityEngine;

/// <summary>
/// A reusable row of a scrolling list; FriendListGrid rebinds it to the data at a new index.
/// </summary>
public class ScrollCell : MonoBehaviour
{
    public virtual void IndexChange(int indexCell_)
    {
    }
}
