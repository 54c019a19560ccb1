/// <summary>
/// Kinds of award display; only TYPE_COMMON, value 0, exists.
/// </summary>
public enum AwardType
{
    TYPE_COMMON = 0,
}
