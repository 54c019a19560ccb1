using System;

public class FiveStarRequestBoard
{
    /// <summary>
    /// fiveStar status from the server's badge check.
    /// </summary>
    public static int fiveStarShow;

    public static bool WillShowFiveStarRewardBoard(int levelID)
    {
        throw new NotImplementedException();
    }
}
