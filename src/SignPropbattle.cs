/// <summary>
/// One row of SignPropBattle.csv: a prop ID and the icon shown for it.
/// </summary>
public class SignPropbattle
{
    public int ID;
    public string PropIcon;
}
