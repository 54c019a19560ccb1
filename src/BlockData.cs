using System;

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

    public bool ColorBlock()
    {
        throw new NotImplementedException();
    }

    public void CheckData(Block block, BlockManager blockManager)
    {
        throw new NotImplementedException();
    }

    public void GetBlockImageName()
    {
        throw new NotImplementedException();
    }
}
