/// <summary>
/// One main-level result waiting to sync: level, stars, score, win status, rewards and energy.
/// </summary>
public class HttpPassLevelData
{
    public int levelID;
    public int levelStar;
    public int levelScore;
    public int winStatus;
    public int rewardGold;
    public int rewardGerms;
    public int rewardVirus;
    public int energyNum;
    public string refillTime = string.Empty;

    /// <summary>
    /// Arguments put score before star, the reverse of the field order, and _reduce is stored in
    /// energyNum, so callers must follow this signature.
    /// </summary>
    public HttpPassLevelData(int _levelID, int _score, int _star, int _winStatus, int _reduce, int _rewardGold, int _rewardGerms, int _rewardVirus, System.DateTime _time)
    {
        levelID = _levelID;
        levelScore = _score;
        levelStar = _star;
        winStatus = _winStatus;
        energyNum = _reduce;
        rewardGold = _rewardGold;
        rewardGerms = _rewardGerms;
        rewardVirus = _rewardVirus;
        // Formats the time as year-month-day with 24-hour hours, minutes and seconds.
        refillTime = _time.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Leaves every number at 0 and refillTime as the empty string.
    /// </summary>
    public HttpPassLevelData()
    {
    }
}
