/// <summary>
/// An activity record type with no members of its own beyond ActivityData.
/// </summary>
public class ActivityTaskData : ActivityData
{
}
