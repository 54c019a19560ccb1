/*
 * Holds one level's ID, score and star count. The three-argument constructor takes score before
 * stars.
 */
using UnityEngine;
using UnityEngine.UI;

using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class LevelRecordData
{
    // 发送的VO类
    public int LevelID;
    public int LevelStar;
    public int Score;

    public LevelRecordData(int _levelID, int _levelScore, int _levelStar)
    {
        LevelID = _levelID;
        LevelStar = _levelStar;
        Score = _levelScore;
    }

    public LevelRecordData()
    {

    }
}
