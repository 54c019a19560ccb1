using UnityEngine;

/// <summary>
/// Grid under a social list; showMaxNum is the full number of entries the recycled rows stand for.
/// </summary>
public class FriendListGrid : MonoBehaviour
{
    public int showMaxNum;
}
