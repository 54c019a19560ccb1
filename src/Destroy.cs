using UnityEngine;

/// <summary>
/// Sits on the parent of the buy panel and keeps the battle's block manager.
/// </summary>
public class Destroy : MonoBehaviour
{
    public BlockManager manager;

    public void Appect(BlockManager blockManager)
    {
        manager = blockManager;
    }
}
