/// <summary>
/// Settings of a special block effect, such as the blast of a bomb item.
/// </summary>
public class BlockSpecial
{
    public static BlockSpecial Copy(BlockSpecial special)
    {
        return (BlockSpecial)special.MemberwiseClone();
    }
}
