using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// The host's part as example/Program.cs plays it (its scene loader, the boot, a tap on a level) and the game-server stand-in.
static class GameHost
{
    // A fresh start of the app (saves kept) that runs the boot scene for three seconds.
    public static void Boot()
    {
        GameRestart.Run();
        Engine.SceneLoader = Program.LoadScene;
        Program.LoadScene("StartScene");
        Engine.Run(90);
    }

    // A level on the map is pressed and released through the camera, then a second of frames runs.
    public static void TapLevel(int level)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(level.ToString()).transform.position);
        Input.SimulateMouseButton(0, true);
        Engine.Run(3);
        Input.SimulateMouseButton(0, false);
        Engine.Run(30);
    }

    // From the map of a fresh start with the levels before it passed, 30 energy and the guide
    // step given (and what inDialog does in the entry dialog): the level's entry dialog, its start
    // button, two seconds of the battle.
    public static BattleLogic EnterBattle(int level, int guideStep = -1, Action inDialog = null)
    {
        for (int passed = 1; passed < level; passed++)
        {
            LevelRecordDataList.GetInstance().AddLevelBestRecordData(passed, 2000, 3);
        }
        Boot();
        if (guideStep >= 0)
        {
            GuideDataManager.instance.JumpGuideStep(GuideDataManager.GuideType.MainGuide, guideStep);
        }
        TapLevel(level);
        WelroTro.Data.PlayerData.PlayerInfo.instance.playerData.playerRemainEnergy = 30;
        if (inDialog != null)
        {
            inDialog();
        }
        GameObject.Find("StartButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Engine.Run(60);
        return BlockManager.GetBlockManager().battleLogic;
    }

    // A finger dragged through the cells' screen points, as the example's drag command does; then a second of frames.
    public static void Drag(params Vector2[] cells)
    {
        BlockManager manager = BlockManager.GetBlockManager();
        Program.Command("drag", string.Join(" ", cells.Select(c =>
        {
            Vector3 p = manager.blockEvent.blocksCamera.WorldToScreenPoint(manager.blocksParent.position + (Vector3)manager.blockEvent.GetPositionOfBlockPosition(c));
            return p.x + "," + p.y;
        })));
        Engine.Run(30);
    }

    // The longest chain of neighbouring blocks of one colour that a walk from each block finds.
    public static Vector2[] LongestChain()
    {
        BlockManager manager = BlockManager.GetBlockManager();
        List<Vector2> best = new List<Vector2>();
        foreach (Block start in manager.blocks.Where(b => b != null && b.blockData.ColorBlock()))
        {
            List<Vector2> chain = new List<Vector2> { new Vector2(start.blockPosition_X, start.blockPosition_Y) };
            Block next = start;
            while (next != null)
            {
                Block last = next;
                next = manager.blocks.FirstOrDefault(b => b != null && b.blockData.category == start.blockData.category && manager.LinkEnableBetweenTwoBlock(b, last)
                    && !chain.Contains(new Vector2(b.blockPosition_X, b.blockPosition_Y)));
                if (next != null)
                {
                    chain.Add(new Vector2(next.blockPosition_X, next.blockPosition_Y));
                }
            }
            if (chain.Count > best.Count)
            {
                best = chain;
            }
        }
        return best.ToArray();
    }

    // A seed edit: the server's player has passed the levels up to last (those after the seed's three with one star).
    public static Func<string, string> Passed(int last)
    {
        string more = string.Concat(Enumerable.Range(4, last - 3).Select(l => ", { \"levelID\": " + l + ", \"levelScore\": 2000, \"levelStar\": 1 }"));
        return seed => seed.Replace("\"levelStar\": 2 }\n  ]", "\"levelStar\": 2 }" + more + "\n  ]");
    }

    // Starts the game-server stand-in on a free loopback port, seeded from seed.json as changed by edit, and points the
    // game at it until the result is disposed (the server thread lives on unused).
    public static IDisposable StartServer(Func<string, string> edit = null)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string seed = Path.Combine(Application.persistentDataPath, "seed-" + port + ".json");
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        File.WriteAllText(seed, edit == null ? text : edit(text));
        int started = GameServer.Program.Started;
        new Thread(() => GameServer.Program.Main(new[] { port.ToString(), seed })) { IsBackground = true }.Start();
        // Waits for the listener: a connection made while it starts can crash it.
        while (GameServer.Program.Started == started)
        {
            Thread.Sleep(10);
        }
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        return new Online();
    }

    sealed class Online : IDisposable
    {
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
        }
    }
}
