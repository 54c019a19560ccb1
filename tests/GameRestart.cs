using System;
using System.Reflection;
using UnityEngine;
using WelroTro.Data.PlayerData;

static class GameRestart
{
    // A restart of the app: the engine world and saves reload from disk, and the game's static singletons start over.
    public static void Run(bool wipeSaves = false)
    {
        if (wipeSaves)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
        Engine.Reset();
        foreach (Type t in new[] { typeof(LevelRecordDataList), typeof(GuideDataManager), typeof(SynchronousDataManager), typeof(PropCkDataList), typeof(KeyManager) })
        {
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        PlayerInfo.instance = new PlayerInfo();
        LinesDefine.GameState = 0;
        ChangeScene.ClearChangeScnene();
    }
}
