/// <summary>
/// An activity record type adding nothing to ActivityData's own members.
/// </summary>
public class ActivityRechargeData : ActivityData
{
}
