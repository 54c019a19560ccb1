using UnityEngine;
using WelroTro;

/// <summary>
/// An attachment such as mucus or weed lying on a block.
/// </summary>
public class BlockAttachment : MonoBehaviour
{
    public BlockAttachmentData data;

    /// <summary>
    /// Shows the attachment at its strength ("粘液_2" is mucus two layers thick).
    /// </summary>
    public void SetAttachmentData(BlockAttachmentData attachmentData, bool isNew)
    {
        data = attachmentData;
        SpriteRenderer image = GetComponent<SpriteRenderer>() ?? gameObject.AddComponent<SpriteRenderer>();
        image.sprite = WelrotroSprite.LoadSprite((data.category == BlockAttachmentData.AttachmentCategory.BlockMucus ? "粘液_" : "Weed_") + data.healthValue, "Blocks");
    }
}
