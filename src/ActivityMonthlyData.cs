/// <summary>
/// Month card activity; state is the card status from "PlayerCardAction/getCardStatus/".
/// </summary>
public class ActivityMonthlyData : ActivityData
{
    public int state;
}
