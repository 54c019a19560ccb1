/// <summary>
/// A notice entry of the activity centre; it shows only its background image.
/// </summary>
public class ActivityNotice : ActivityData
{
}
