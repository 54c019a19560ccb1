/// <summary>
/// Kind and strength of a block attachment.
/// </summary>
public class BlockAttachmentData
{
    public enum AttachmentCategory
    {
        BlockWeed,
        BlockMucus
    }

    public AttachmentCategory category;
    public int healthValue;
}
