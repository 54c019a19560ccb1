/*
 * Sends one analytics event named LevelOver per call. The event carries the player, the level, and
 * the diamonds, germs, virus and max level from the reward reply.
 */
using System.Collections.Generic;
using WelroTro.HttpCommand.Data;

/// <summary>
/// Records the player's game actions as analytics events.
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
        // A new dictionary each call, so one event's values never carry into the next.
        Dictionary<string, object> action = new Dictionary<string, object>();
        action["playerID"] = playerID;
        action["levelID"] = levelID;
        action["addDiamonds"] = reward.addDiamonds;
        action["addGerms"] = reward.addGerms;
        action["addVirus"] = reward.addVirus;
        action["maxLevel"] = reward.maxLevel;
        TalkingDataGA.OnEvent("LevelOver", action);
    }
}
