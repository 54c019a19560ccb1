/*
 * Tests how LevelRecordDataList keeps best records, results still waiting to sync, and copy-level
 * progress. Each test adds data through the singleton and restarts the game. It then reads the
 * data back through a new LevelRecordDataList, which shows what was stored and not just what is
 * held in memory. Pending results must still be there after a restart, and they are dropped only
 * after SynchronousSuccess.
 */
using System.Collections.Generic;
using Xunit;

public class LevelRecordTests
{
    [Fact]
    public void BestRecordsKeepTheBestScoreAndStarsAndSurviveARestart()
    {
        GameRestart.Run(true);
        LevelRecordDataList records = LevelRecordDataList.GetInstance();
        // A new player has no records, and level 1 is open.
        Assert.Equal(1, records.GetMaxOpenLevel());

        records.AddLevelBestRecordData(1, 2000, 2);
        records.AddLevelBestRecordData(2, 3500, 3);
        // The highest open level is one past the highest passed level: passing 1 and 2 opens 3.
        Assert.Equal(3, records.GetMaxOpenLevel());
        // Stars add up across levels: 2 + 3 = 5.
        Assert.Equal(5, records.GetPlayerStarNumber());

        records.AddLevelBestRecordData(1, 1500, 3);
        records.AddLevelBestRecordData(1, 2600, 1);
        LevelRecordData one = records.GetBestRecordDataByLevelID(1);
        // Score and stars are kept apart, each at its own best. Level 1 ends with 2600 from the
        // last call and 3 stars from the middle call, so the total becomes 3 + 3 = 6.
        Assert.Equal((2600, 3), (one.Score, one.LevelStar));

        GameRestart.Run();
        LevelRecordDataList reloaded = new LevelRecordDataList();
        Assert.Equal(3, reloaded.GetMaxOpenLevel());
        Assert.Equal(6, reloaded.GetPlayerStarNumber());
        LevelRecordData two = reloaded.GetBestRecordDataByLevelID(2);
        Assert.Equal((3500, 3), (two.Score, two.LevelStar));
        // A level with no passing record returns null, not an empty record.
        Assert.Null(reloaded.GetBestRecordDataByLevelID(3));
    }

    [Fact]
    public void PendingResultsStayUntilASyncSucceeds()
    {
        GameRestart.Run(true);
        // Besides queuing a sync entry, the result is stored as a pending HttpPassLevelData, and
        // its refill time is stored as a formatted string.
        LevelRecordDataList.GetInstance().AddLevelRecordData(4, 5200, 2, 1, 5, 30, 7, 3, new System.DateTime(2024, 5, 6, 7, 8, 9));

        GameRestart.Run();
        LevelRecordDataList records = new LevelRecordDataList();
        HttpPassLevelData pending = Assert.IsType<HttpPassLevelData>(Assert.Single(records.LevelRecordList));
        Assert.Equal((4, 2, 5200, 1), (pending.levelID, pending.levelStar, pending.levelScore, pending.winStatus));
        Assert.Equal((30, 7, 3, 5, "2024-05-06 07:08:09"), (pending.rewardGold, pending.rewardGerms, pending.rewardVirus, pending.energyNum, pending.refillTime));
        Dictionary<string, object> queued = (Dictionary<string, object>)Assert.Single(SynchronousDataManager.GetInstance().GetSynchronousData());
        Assert.Equal(("level", 4), ((string)queued["type"], (int)queued["levelID"]));

        // After a sync succeeds, the pending list is cleared, and the next restart loads nothing.
        records.SynchronousSuccess();
        GameRestart.Run();
        Assert.Empty(new LevelRecordDataList().LevelRecordList);
    }

    [Fact]
    public void CopyLevelProgressIsTheHighestPassedOrPendingCopyLevel()
    {
        GameRestart.Run(true);
        LevelRecordDataList records = LevelRecordDataList.GetInstance();
        // Copy levels are counted from 1001, and this is the value when nothing has been passed.
        Assert.Equal(1001, records.GetCopyPassMaxLevel());

        records.AddCopyLevelPassData(3);
        records.AddCopyLevelRecordData(2);
        // The higher of passed level 3 and pending level 2 gives 1000 + 3 + 1 = 1004.
        Assert.Equal(1004, records.GetCopyPassMaxLevel());

        GameRestart.Run();
        records = new LevelRecordDataList();
        HttpCopyLevelData pending = Assert.IsType<HttpCopyLevelData>(Assert.Single(records.CopyLevelRecordList));
        Assert.Equal((2, 1, "-1"), (pending.levelID, pending.winStatus, pending.reward));
        // After the restart only pending level 2 counts, giving 1003. The passed copy level 3 did
        // not come back from storage.
        Assert.Equal(1003, records.GetCopyPassMaxLevel());

        records.AddCopyLevelPassData(5);
        records.ClearCopyLevelPassData();
        records.CopyLevelSynchronousSuccess();
        // With the pass data cleared and the pending list synced away, progress falls back to
        // 1001.
        Assert.Equal(1001, records.GetCopyPassMaxLevel());
    }
}
