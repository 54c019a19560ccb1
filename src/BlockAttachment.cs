using System;
using UnityEngine;

/// <summary>
/// An attachment such as mucus or weed lying on a block.
/// </summary>
public class BlockAttachment : MonoBehaviour
{
    public BlockAttachmentData data;

    public void SetAttachmentData(BlockAttachmentData attachmentData, bool isNew)
    {
        throw new NotImplementedException();
    }
}
