// The host: does what the Unity player does for the game. It loads the first scene ("StartScene": the boot),
// answers scene loads ("MainScene": the main scene's objects; "MapScene_N": the map of chapter N), runs frames
// and turns typed commands into input: tap NAME|PATH, drag x,y x,y ..., set NAME VALUE, frames N, pause, resume, tree, texts,
// board (the battle as a player sees it), key NAME (a key pressed and let go: Escape is the phone's back key), logout (the sign-in SDK signs the player out), quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const int FramesAfterCommand = 30;

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Engine.SceneLoader = LoadScene;
        LoadScene("StartScene");
        Engine.Run(90);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            string[] parts = line.Split(' ', 2);
            Command(parts[0], parts.Length > 1 ? parts[1].Trim() : string.Empty);
            Engine.Run(FramesAfterCommand);
        }
        if (!Engine.Quit)
        {
            Application.Quit();
            Engine.Frame();
        }
    }

    public static bool LoadScene(string name)
    {
        if (name == "StartScene")
        {
            Engine.Spawn(typeof(GameStart).Name);
            return true;
        }
        if (name == "MainScene")
        {
            Engine.Spawn("Scenes/Map_Change");
            return true;
        }
        if (!name.StartsWith("MapScene_"))
        {
            return false;
        }
        // One map view serves every chapter: its 60 level buttons are numbered from the chapter's first level.
        MainMapCell cell = Engine.Spawn("Scenes/MapScene").GetComponent<MainMapCell>();
        cell.mapRootIndex = int.Parse(name.Substring("MapScene_".Length)) * 60 + 1;
        for (int i = 0; i < cell.mapButtonNormal.Length; i++)
        {
            GameObject button = cell.mapButtonNormal[i];
            button.name = (cell.mapRootIndex + i).ToString();
            button.tag = "Customs";
            // Lower than the row spacing, so a friend's head standing above a level is clicked itself.
            button.AddComponent<BoxCollider>().size = new Vector3(1f, 0.6f, 1f);
            button.transform.position = new Vector3(i % 6 * 1.5f - 3.75f, i / 6 - 4.5f, 10f);
            cell.mapButtonLock[i].name = "lock" + button.name;
        }
        // The chapter's star boxes stand beside its levels.
        for (int box = 1; box <= 3; box++)
        {
            cell.transform.Find("BX" + box).position = new Vector3(4.5f, box * 2 - 4.5f, 10f);
        }
        return true;
    }

    public static void Command(string verb, string arg)
    {
        switch (verb)
        {
            case "tap":
                Tap(arg);
                break;
            case "drag":
                string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0 && !parts[0].Contains(','))
                {
                    // "drag NAME x,y ...": the press lands on that UI object first.
                    GameObject pressed = GameObject.Find(parts[0]);
                    foreach (IPointerDownHandler h in pressed == null ? new IPointerDownHandler[0] : pressed.GetComponents<Component>().OfType<IPointerDownHandler>())
                    {
                        h.OnPointerDown(new PointerEventData(EventSystem.current));
                    }
                    parts = parts.Skip(1).ToArray();
                }
                string bad = parts.FirstOrDefault(p => p.Split(',').Length != 2 || !p.Split(',').All(n => float.TryParse(n, out _)));
                if (parts.Length == 0 || bad != null)
                {
                    Console.WriteLine(bad == null ? "cannot drag: no point given" : "cannot drag: bad point " + bad);
                    break;
                }
                Vector2[] points = parts.Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0]), float.Parse(p[1]))).ToArray();
                // The finger glides from point to point over four frames each, rests a frame on the last one and is lifted.
                Input.SimulateTouch(0, points[0]);
                Engine.Frame();
                for (int i = 1; i < points.Length; i++)
                {
                    for (int step = 1; step <= 4; step++)
                    {
                        Input.SimulateTouch(0, points[i - 1] + (points[i] - points[i - 1]) * (step / 4f));
                        Engine.Frame();
                    }
                }
                Engine.Frame();
                Input.SimulateTouchEnd(0);
                break;
            case "set":
                // "set NAME VALUE": the text typed into an input field (or text), or a slider moved to the value.
                string[] set = arg.Split(' ', 2);
                GameObject field = GameObject.Find(set[0]);
                if (field == null || set.Length < 2 || (field.GetComponent<Slider>() != null ? !float.TryParse(set[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _) : field.GetComponent<InputField>() == null && field.GetComponent<Text>() == null))
                {
                    Console.WriteLine("cannot set " + arg + (field == null ? ": no active object " + set[0] : string.Empty));
                    break;
                }
                if (field.GetComponent<Slider>() != null)
                {
                    field.GetComponent<Slider>().value = float.Parse(set[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (field.GetComponent<InputField>() != null)
                {
                    field.GetComponent<InputField>().text = set[1];
                }
                else
                {
                    field.GetComponent<Text>().text = set[1];
                }
                break;
            case "frames":
                if (!int.TryParse(arg, out int frames))
                {
                    Console.WriteLine("cannot run frames: not a number " + arg);
                    break;
                }
                Engine.Run(frames);
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "tree":
            case "texts":
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.hideFlags != HideFlags.HideInHierarchy))
                {
                    Print(t, 0, verb == "texts");
                }
                break;
            case "board":
                Board();
                break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key))
                {
                    Console.WriteLine("cannot press: no key " + arg);
                    break;
                }
                Input.SimulateKeyUp(key);
                Engine.Frame();
                break;
            case "logout":
                GameObject.Find("NativeManager").SendMessage("OnLogout", string.Empty);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: tap NAME|PATH, drag x,y x,y ..., set NAME VALUE, frames N, pause, resume, tree, texts, board, key NAME, logout, quit");
                break;
        }
    }

    // A UI object gets the pointer down and click; a 3D object with a collider is clicked through the camera.
    static void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        PointerEventData e = new PointerEventData(EventSystem.current);
        Component[] handlers = go.GetComponents<Component>().Where(c => c is IPointerDownHandler || c is IPointerClickHandler).ToArray();
        if (handlers.Length > 0)
        {
            foreach (IPointerDownHandler h in handlers.OfType<IPointerDownHandler>())
            {
                h.OnPointerDown(e);
            }
            foreach (IPointerClickHandler h in handlers.OfType<IPointerClickHandler>())
            {
                h.OnPointerClick(e);
            }
            return;
        }
        if (go.GetComponent<Collider>() == null || Camera.main == null)
        {
            Console.WriteLine(Camera.main == null ? "no camera shows " + name : name + " has nothing to tap");
            return;
        }
        // A press on no UI clears the UI selection, as the input module does.
        EventSystem.current.SetSelectedGameObject(null);
        Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.SimulateMouseButton(0, true);
        Engine.Run(3);
        Input.SimulateMouseButton(0, false);
    }

    // Active objects depth first; leaves without text are listed together on one line.
    static void Print(Transform t, int depth, bool textsOnly)
    {
        Text text = t.GetComponent<Text>();
        if (!textsOnly || text != null)
        {
            Console.WriteLine(new string(' ', textsOnly ? 0 : depth * 2) + (textsOnly ? Path(t) : t.name) + (text != null ? " \"" + text.text + "\"" : string.Empty));
        }
        List<string> leaves = new List<string>();
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            if (!textsOnly && child.childCount == 0 && child.GetComponent<Text>() == null)
            {
                leaves.Add(child.name);
                continue;
            }
            Print(child, depth + 1, textsOnly);
        }
        if (leaves.Count > 0)
        {
            Console.WriteLine(new string(' ', depth * 2 + 2) + string.Join(", ", leaves));
        }
    }

    static readonly Dictionary<BlockData.BlockCategory, char> Letters = new Dictionary<BlockData.BlockCategory, char>
    {
        { BlockData.BlockCategory.BlockPurple, 'P' }, { BlockData.BlockCategory.BlockRed, 'R' }, { BlockData.BlockCategory.BlockBlue, 'B' },
        { BlockData.BlockCategory.BlockGreen, 'G' }, { BlockData.BlockCategory.BlockYellow, 'Y' }, { BlockData.BlockCategory.BlockColorChange, 'S' },
        { BlockData.BlockCategory.BlockCannonball, 'T' }, { BlockData.BlockCategory.BlockDevour, 'M' }
    };

    // The battle board, top row first: each cell's block (a letter per colour or kind, lower case under an
    // attachment, '.' empty) and the screen point to drag through; then moves, score, stars and the monsters.
    static void Board()
    {
        BlockManager manager = BlockManager.GetBlockManager();
        if (manager == null || manager.blocks == null)
        {
            Console.WriteLine("no battle");
            return;
        }
        BattleLogic logic = manager.battleLogic;
        for (int y = BattleLogic.MAP_SIZE_Y - 1; y >= 0; y--)
        {
            StringBuilder row = new StringBuilder("y" + y + ":");
            for (int x = 0; x < BattleLogic.MAP_SIZE_X; x++)
            {
                Block block = manager.GetBlockOfPos(x, y);
                char letter = block == null ? '.' : Letters.TryGetValue(block.blockData.category, out char c) ? c : 'O';
                Vector3 p = manager.blockEvent.blocksCamera.WorldToScreenPoint(manager.blocksParent.position + (Vector3)manager.blockEvent.GetPositionOfBlockPosition(new Vector2(x, y)));
                row.Append(' ').Append(block != null && block.attachments.Count > 0 ? char.ToLower(letter) : letter).Append('@').Append((int)p.x).Append(',').Append((int)p.y);
            }
            Console.WriteLine(row);
        }
        Console.WriteLine("moves " + Math.Max(logic.levelMoves - manager.roundIndex, 0) + ", score " + logic.totalScore + ", stars " + logic.levelStar);
        List<BattleMosterData> monsters = logic.battleMoster.mosterList ?? new List<BattleMosterData>();
        for (int i = 0; i < monsters.Count; i++)
        {
            BattleMosterData m = monsters[i];
            Console.WriteLine("monster " + (i + 1) + ": HP " + Math.Max(m.mosterHP, 0) + "/" + m.mosterData.HP + (m.GetDefenseType() != BlockData.BlockCategory.BlockNone ? ", shield " + m.GetDefenseType() : string.Empty)
                + (m.skillMove >= 0 ? ", skill " + m.skillType + " in " + m.skillMove : string.Empty) + (m.mosterSurv == BattleMosterData.MOSTER_TYPE.DIE ? ", dead" : string.Empty));
        }
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
