/// <summary>
/// Another activity record type with no members beyond those of ActivityData.
/// </summary>
public class ActivityShakeTreeData : ActivityData
{
}
