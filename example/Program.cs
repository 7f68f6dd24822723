using System.Globalization;
using System.Numerics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity engine's part for uiButtons: builds the gameplay scene, calls Awake, Start and
/// Update, steps game time, delivers clicks and keys, and prints what a player would see.
/// Usage: example LEVEL [SCORE], then commands on standard input: wait SECONDS, click NAME, escape.
/// </summary>
public static class Engine
{
    public const int GameplayScene = 4;
    public const float FrameLength = 0.25f;
    const BindingFlags Buttons = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public static uiButtons ui;

    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: example LEVEL [SCORE]");
            return 1;
        }
        LevelSelectionRikshaw.LevelNo = int.Parse(args[0]);
        if (args.Length > 1)
        {
            PlayerPrefs.SetInt("score", int.Parse(args[1]));
        }
        bool playing = Begin();
        string line;
        while (playing && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds))
            {
                playing = Wait(seconds);
            }
            else if (words.Length == 2 && words[0] == "click" && typeof(uiButtons).GetMethod(words[1], Buttons) != null)
            {
                playing = Click(words[1]);
            }
            else if (words.Length == 1 && words[0] == "escape")
            {
                playing = Escape();
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
            }
        }
        if (!playing)
        {
            Console.WriteLine($"scene {Application.loadedLevel} loaded; it is not part of this code");
        }
        return 0;
    }

    /// <summary>Loads the gameplay scene for LevelSelectionRikshaw.LevelNo.</summary>
    public static bool Begin()
    {
        Application.LoadLevel(GameplayScene);
        return Print(EndFrame());
    }

    /// <summary>Plays one frame: Update, then the due Invokes, then any load asked for. Says whether
    /// the gameplay scene is still the one loaded.</summary>
    public static bool Frame()
    {
        Time.NewFrame(FrameLength);
        Call("Update");
        MonoBehaviour.RunDueInvokes();
        return EndFrame();
    }

    public static bool Wait(float seconds)
    {
        bool playing = true;
        for (int frame = 0; playing && frame < Math.Round(seconds / FrameLength); frame++)
        {
            playing = Frame();
        }
        return Print(playing);
    }

    /// <summary>Presses the button wired to this public method of uiButtons, as its OnClick does.</summary>
    public static bool Click(string button)
    {
        typeof(uiButtons).GetMethod(button, Buttons).Invoke(ui, null);
        return Print(Frame());
    }

    public static bool Escape()
    {
        Input.held.Add(KeyCode.Escape);
        bool playing = Frame();
        Input.held.Remove(KeyCode.Escape);
        return Print(playing);
    }

    static void Call(string method)
    {
        typeof(uiButtons).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, null);
    }

    /// <summary>Completes a load asked for in the frame. The gameplay scene is built anew, woken and
    /// started, and its first frame played; any other scene is not part of this code.</summary>
    static bool EndFrame()
    {
        if (!Application.CompleteLoad())
        {
            return true;
        }
        if (Application.loadedLevel != GameplayScene)
        {
            return false;
        }
        BuildScene();
        Call("Awake");
        Call("Start");
        return Frame();
    }

    static void BuildScene()
    {
        new GameObject("Player") { tag = "Player" };
        ui = new GameObject("Level controller").AddComponent<uiButtons>();
        ui.Levels = Inactive("Level", 10);
        ui.position = Inactive("Start marker", 10);
        for (int i = 0; i < 10; i++)
        {
            ui.position[i].transform.position = new Vector3(100 * (i + 1), 0, 10 * (i + 1));
            ui.position[i].transform.rotation = Quaternion.CreateFromYawPitchRoll(0.5f * i, 0, 0);
        }
        ui.levelNoSprite = Inactive("Level number", 10);
        ui.TruckLoad = Inactive("Truck load", 10);
        ui.Character = Inactive("Character", 5);
        ui.levelSprites = new GameObject("Level banner");
        ui.pauseDia = Inactive("Pause dialog", 1)[0];
        ui.failedDia = Inactive("Fail dialog", 1)[0];
        ui.screenTimer = new GameObject("Clock").AddComponent<Text>();
        ui.score = new GameObject("Score").AddComponent<Text>();
        ui.ScreenTimerGameObject = Inactive("Countdown", 1)[0];
        ui.ScreenTimerGameObject.AddComponent<Text>();
        ui.btnNext = new GameObject("Next button");
        ui.UICanvas = new GameObject("Canvas");
        ui.mainCamera = new GameObject("Main camera");
        ui.hornSound = new GameObject("Horn").AddComponent<AudioSource>();
    }

    static GameObject[] Inactive(string name, int count)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = new GameObject(count == 1 ? name : $"{name} {i + 1}");
            objects[i].SetActive(false);
        }
        return objects;
    }

    static bool Print(bool playing)
    {
        if (!playing)
        {
            return false;
        }
        GameObject countdown = ui.ScreenTimerGameObject;
        Console.WriteLine($"clock {ui.screenTimer.text}{(ui.screenTimer.color == Color.red ? " (red)" : "")}"
            + (countdown.activeSelf ? $", countdown {countdown.GetComponent<Text>().text.Trim()}" : "") + $", score {ui.score.text}");
        Console.WriteLine("active: " + string.Join(", ", GameObject.loadedScene.Where(o => o.activeSelf).Select(o => o.name)));
        Console.WriteLine($"player at {GameObject.FindGameObjectWithTag("Player").transform.position}; time scale {Time.timeScale}, volume {AudioListener.volume}, "
            + $"horn {(ui.hornSound.isPlaying ? "playing" : "silent")}, camera pivot {StaticVariables.PivotChange}, scene {Application.loadedLevel}");
        Console.WriteLine();
        return true;
    }
}
