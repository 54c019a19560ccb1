/// <summary>
/// Wraps one of five block colours, or NONE, and converts it to and from its upper-case name string
/// and the matching BlockData.BlockCategory. The same private name constants back both the name
/// property and nameToColor, so the two directions stay in step: colorToName(RED) gives "RED" and
/// nameToColor("RED") gives RED.
/// </summary>
public class BlockColorType
{
	public enum BLOCK_COLOR
	{
        PURPLE,
        GREEN,
        RED,
        BLUE,
        YELLOW,
		NONE
	}

    private static string PURPLE_TEXT = "PURPLE";
	private static string GREEN_TEXT = "GREEN";
	private static string RED_TEXT = "RED";
	private static string BLUE_TEXT = "BLUE";
    private static string YELLOW_TEXT = "YELLOW";
	private static string NONE_TEXT = "NONE";

	/// <summary>
	/// The only instance state; name and toBlockCategory both switch on it.
	/// </summary>
	public BLOCK_COLOR color;
	
	public BlockColorType(BLOCK_COLOR color_)
	{
		this.color = color_;
	}

    /// <summary>
    /// Any value other than the five colours, including NONE, yields "NONE".
    /// </summary>
    public string name
    {
        get
        {
            switch (color)
            {
                case BLOCK_COLOR.PURPLE:
                    return PURPLE_TEXT;
                case BLOCK_COLOR.RED:
                    return RED_TEXT;
                case BLOCK_COLOR.GREEN:
                    return GREEN_TEXT;
                case BLOCK_COLOR.BLUE:
                    return BLUE_TEXT;
                case BLOCK_COLOR.YELLOW:
                    return YELLOW_TEXT;
                default:
                    return NONE_TEXT;
            }
        }

    }

    /// <summary>
    /// Returns null, not a NONE instance, for any category other than the five colour categories,
    /// so callers must check the result before use.
    /// </summary>
    public static BlockColorType blockCategoryToBlockColorType(BlockData.BlockCategory blockCategory)
    {
        switch (blockCategory)
        {
            case BlockData.BlockCategory.BlockPurple:
                return new BlockColorType(BLOCK_COLOR.PURPLE);
            case BlockData.BlockCategory.BlockRed:
                return new BlockColorType(BLOCK_COLOR.RED);
            case BlockData.BlockCategory.BlockGreen:
                return new BlockColorType(BLOCK_COLOR.GREEN);
            case BlockData.BlockCategory.BlockBlue:
                return new BlockColorType(BLOCK_COLOR.BLUE);
            case BlockData.BlockCategory.BlockYellow:
                return new BlockColorType(BLOCK_COLOR.YELLOW);
            default:
            return null;
        }
    }

    /// <summary>
    /// NONE and any other value map to BlockNone.
    /// </summary>
    public BlockData.BlockCategory toBlockCategory()
    {
        switch (color)
        {
            case BLOCK_COLOR.PURPLE:
                return BlockData.BlockCategory.BlockPurple;
            case BLOCK_COLOR.RED:
                return BlockData.BlockCategory.BlockRed;
            case BLOCK_COLOR.GREEN:
                return BlockData.BlockCategory.BlockGreen;
            case BLOCK_COLOR.BLUE:
                return BlockData.BlockCategory.BlockBlue;
            case BLOCK_COLOR.YELLOW:
                return BlockData.BlockCategory.BlockYellow;
            default:
                return BlockData.BlockCategory.BlockNone;
        }
        
    }

    /// <summary>
    /// Builds a temporary instance only to reuse the name switch.
    /// </summary>
    public static string colorToName(BLOCK_COLOR color)
    {
        return new BlockColorType(color).name;
    }

    /// <summary>
    /// Matching is exact and case-sensitive through string.Equals, so "red" or an unknown string
    /// returns NONE. A null name throws NullReferenceException because Equals is called on it.
    /// </summary>
    public static BLOCK_COLOR nameToColor(string name)
    {
        if (name.Equals(PURPLE_TEXT))
        {
            return BLOCK_COLOR.PURPLE;
        }
        else if (name.Equals(GREEN_TEXT))
        {
            return BLOCK_COLOR.GREEN;
        }
        else if (name.Equals(RED_TEXT))
        {
            return BLOCK_COLOR.RED;
        }
        else if (name.Equals(BLUE_TEXT))
        {
            return BLOCK_COLOR.BLUE;
        }
        else if (name.Equals(YELLOW_TEXT))
        {
            return BLOCK_COLOR.YELLOW;
        }
        else
        {
            return BLOCK_COLOR.NONE;
        }
    }

}
