using System;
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
        new Thread(() => GameServer.Program.Main(new[] { port.ToString(), seed })) { IsBackground = true }.Start();
        while (true)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(50);
            }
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
