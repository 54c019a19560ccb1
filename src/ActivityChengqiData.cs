/// <summary>
/// An activity record type that adds nothing to ActivityData's own members.
/// </summary>
public class ActivityChengqiData : ActivityData
{
}
