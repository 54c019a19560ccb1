/// <summary>
/// Writes a number with at least a given count of digits, filling on the left with a digit.
/// </summary>
public class IntToStr
{
    public static string parse(int num, int length, int fillDigit)
    {
        string text = num.ToString();
        while (text.Length < length)
        {
            text = fillDigit + text;
        }
        return text;
    }
}
