using System;
using WelroTro.HttpCommand.Data;

/// <summary>
/// Records the player's game actions for the server.
/// </summary>
public class PlayerGameActionInfo
{
    private static PlayerGameActionInfo _instance = new PlayerGameActionInfo();

    public static PlayerGameActionInfo GetInstance()
    {
        return _instance;
    }

    public void CreateLevelOverAction(long playerID, int levelID, HttpLevelOverReward reward)
    {
        throw new NotImplementedException();
    }
}
