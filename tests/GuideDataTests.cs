/*
 * Checks that the main guide moves forward only in its set order and follows the levels the player
 * has cleared. It also checks that the saved step survives a restart. The test builds progress by
 * adding best level records, writing the saved step, and changing character 0's level. After each
 * change it restarts the game and reads the step back. It also checks the values that
 * CompleteGuideStep and JumpGuideStep return, and the sync entry that a step change queues.
 */
using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.PlayerData;
using Xunit;
using Step = GuideDataManager.MainGuideStep;

public class GuideDataTests
{
    const GuideDataManager.GuideType Main = GuideDataManager.GuideType.MainGuide;

    /// <summary>
    /// Returns the main guide's current step as an int, so it can be compared with the
    /// MainGuideStep values cast below.
    /// </summary>
    static int Current()
    {
        return GuideDataManager.instance.GetGuideStep(Main);
    }

    [Fact]
    public void StepsCompleteInOrderFollowClearedLevelsAndSurviveARestart()
    {
        // Run(true) starts the test from a new player; the later plain Run() calls keep the saved
        // data and only reload it.
        GameRestart.Run(true);
        // A new player starts at the first story.
        Assert.Equal((int)Step.StoryMother, Current());

        // Level 1 passed and its guide done: the step waits for level 3 to open.
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(1, 2000, 3);
        // Writes the saved step straight into storage, so the restart that follows loads this step
        // as if the guide had already reached it.
        WelroTro.WelrotroSave.SetString("GUIDE_DATA_SAVED", ((int)Step.OpenLevel3).ToString());
        GameRestart.Run();
        Assert.Equal((int)Step.OpenLevel3, Current());
        // -1 means refused: the hamster story cannot be completed while the step still waits for
        // level 3 to open.
        Assert.Equal(-1, GuideDataManager.instance.CompleteGuideStep(Main, (int)Step.StoryHamsters));
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(2, 2000, 3);
        // Passing level 2 opens level 3, which moves the step to StoryHamsters by itself, with no
        // CompleteGuideStep call.
        Assert.Equal((int)Step.StoryHamsters, Current());
        Dictionary<string, object> queued = (Dictionary<string, object>)Assert.Single(SynchronousDataManager.GetInstance().GetSynchronousData());
        Assert.Equal(("guide", (int)Step.StoryHamsters), ((string)queued["type"], (int)queued["step"]));

        // Level 3 cleared: on the next start the level-3 story counts as seen.
        LevelRecordDataList.GetInstance().AddLevelBestRecordData(3, 2000, 3);
        GameRestart.Run();
        Assert.Equal((int)Step.PlayedGuideLevel3, Current());

        // A GuideViewManager has to be in the scene before the jumps below are asked for.
        new GameObject("Guide").AddComponent<GuideViewManager>();
        // A jump back to an earlier step is refused with -1.
        Assert.Equal(-1, GuideDataManager.instance.JumpGuideStep(Main, (int)Step.OpenLevel3));
        Assert.Equal((int)Step.ClickFunctionCharacter, GuideDataManager.instance.JumpGuideStep(Main, (int)Step.ClickFunctionCharacter));
        Assert.Equal((int)Step.ClickCharacterID0, GuideDataManager.instance.CompleteGuideStep(Main, (int)Step.ClickFunctionCharacter));
        // Completing the same step a second time is refused, because the step has already moved
        // on.
        Assert.Equal(-1, GuideDataManager.instance.CompleteGuideStep(Main, (int)Step.ClickFunctionCharacter));
        GuideDataManager.instance.CompleteGuideStep(Main, (int)Step.ClickCharacterID0);

        // While character 0 is still level 1 the character tutorial replays from its start.
        GameRestart.Run();
        Assert.Equal((int)Step.ClickFunctionCharacter, Current());

        PlayerCharacterData maruko = PlayerInfo.instance.characterList.getOneByID(0);
        maruko.level = 2;
        PlayerInfo.instance.characterList.saveData(true);
        GameRestart.Run();
        // With character 0 now above level 1, the restart skips the character tutorial and goes on
        // to the level-4 entry.
        Assert.Equal((int)Step.EnterMapLevel4, Current());
        Assert.Equal((int)Step.PlayedGuideLevel4, GuideDataManager.instance.CompleteGuideStep(Main, (int)Step.EnterMapLevel4));
        GameRestart.Run();
        Assert.Equal((int)Step.PlayedGuideLevel4, Current());
    }
}
