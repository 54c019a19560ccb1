using WelroTro.Data.Customs;

/// <summary>
/// What a block is: its category, element and image.
/// </summary>
public class BlockData
{
    public enum BlockCategory
    {
        BlockNone,
        BlockPurple,
        BlockRed,
        BlockBlue,
        BlockGreen,
        BlockYellow,
        BlockMarsh,
        BlockCannonball,
        BlockDevour,
        BlockColorChange,
        BlockOther,
        BlockEmpty
    }

    public enum BLOCK_ELIMINATE
    {
        SIDE
    }

    public class MuncherSettings
    {
        public bool isNewCreate;
    }

    public BlockCategory category;
    public BlockCategory LinkCategory;
    public bool changeColor;
    public bool isColorKey;
    public int elementID;
    public string imageName;
    public BLOCK_ELIMINATE eliminate;
    public MuncherSettings muncherSettings = new MuncherSettings();

    /// <summary>
    /// One of the five colours.
    /// </summary>
    public bool ColorBlock()
    {
        return BlockColorType.blockCategoryToBlockColorType(category) != null;
    }

    /// <summary>
    /// Colour and colour-changing blocks can start and join a link; the others (teeth, munchers,
    /// boxes, diamonds) only go when a link passes beside them.
    /// </summary>
    public void CheckData(Block block, BlockManager blockManager)
    {
        block.blockManager = blockManager;
        block.FirstSelectEnable = ColorBlock() || changeColor;
        block.LinkEnable = block.FirstSelectEnable;
    }

    /// <summary>
    /// Takes the image of the block's element again.
    /// </summary>
    public void GetBlockImageName()
    {
        imageName = ElementDataList.GetInstance().GetElementForID(elementID).imageName;
    }
}
