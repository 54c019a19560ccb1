using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
    // The engine keeps one world: every test gets its own save folder and no game server unless it starts one.
    [ModuleInitializer]
    internal static void Init()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Environment.SetEnvironmentVariable("GAME_SERVER_STATE", null);
    }
}
