// Unity's part on this machine: starts the game server stand-in (unless GAME_SERVER_URL is set), loads
// MissionScene and then the scene asked for, and plays it with the commands typed one a line.
//   dotnet run --project example -- [--stage N] [--mode M] [--booster] SCENE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Parses the flags, starts the scenes, then hands each input line to Run until standard input
    /// ends, and prints one last Show before exiting with 0.
    /// </summary>
    public static int Main(string[] args)
    {
        string scene = null;
        for (int i = 0; i < args.Length; i++)
        {
            // --stage and --mode read the following argument as an integer, so i is advanced past
            // it; any other word, unknown flags included, becomes the scene name and a later one
            // replaces an earlier one, so "--stage 3 GameScene" sets stage 3 and loads GameScene.
            switch (args[i])
            {
                case "--stage":
                    Scenes.stage = int.Parse(args[++i], CultureInfo.InvariantCulture);
                    break;
                case "--mode":
                    Scenes.mode = int.Parse(args[++i], CultureInfo.InvariantCulture);
                    break;
                case "--booster":
                    Scenes.booster = true;
                    break;
                default:
                    scene = args[i];
                    break;
            }
        }
        if (scene == null)
        {
            Console.Error.WriteLine("usage: example [--stage N] [--mode M] [--booster] MissionScene|GameScene|UpgradeScene|ShopScene|RankScene");
            return 2;
        }
        // Points PERSISTENT_DATA_PATH at a data folder beside the program's binaries, but only
        // when the caller has not set it.
        if (Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") == null)
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "data"));
        }
        GameServer server = null;
        // An empty GAME_SERVER_URL counts as unset: the server from GameServer.Start is used and
        // its URL is written back into the variable, so later readers of it reach that server.
        // With a URL given, server stays null and the Dispose below is skipped.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            server = GameServer.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        }

        Scenes.Start(scene);
        string line;
        // Each line is one command; a blank line splits into no words, so FirstOrDefault gives
        // null and nothing happens.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        Show();
        server?.Dispose();
        return 0;
    }

    /// <summary>
    /// done starts true, so only down, up, drag and click, whose Host calls can return false, ever
    /// print the "nothing to" line.
    /// </summary>
    private static void Run(string[] words)
    {
        bool done = true;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // wait N runs N frames; the other commands name an object or scene as their first
                // argument.
                Host.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "down":
                done = Host.Press(words[1]);
                break;
            case "up":
                done = Host.Release(words[1]);
                break;
            case "drag":
                done = Host.Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                break;
            case "click":
                // The click count is optional: "click OpenButton 3" passes 3, "click OpenButton"
                // passes 1.
                done = Host.Click(words[1], words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1);
                break;
            case "key":
                Host.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "load":
                Host.LoadScene(words[1]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
        if (!done)
        {
            Console.WriteLine("nothing to " + string.Join(" ", words) + " (no such active object, or a button that can't be clicked)");
        }
    }

    // The scene's name, its active texts and sliders, the ship's position, the active objects of each tag, and the sounds since the last show.
    private static void Show()
    {
        Console.WriteLine("== " + Host.SceneName);
        List<GameObject> objects = Host.Objects;
        foreach (GameObject go in objects)
        {
            Text text = go.GetComponent<Text>();
            Slider slider = go.GetComponent<Slider>();
            // An object with both a Text and a Slider prints two lines; newlines in a text are
            // written as a backslash and n so each entry stays on one line.
            if (text != null)
            {
                Console.WriteLine(go.name + ": \"" + text.text.Replace("\n", "\\n") + "\"");
            }
            if (slider != null)
            {
                Console.WriteLine(go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
        // The ship is found by the name Player, first match only, and its position is printed to
        // one decimal.
        GameObject player = objects.FirstOrDefault(go => go.name == "Player");
        if (player != null)
        {
            Console.WriteLine("Player: x " + player.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture) + ", y " + player.transform.position.y.ToString("0.#", CultureInfo.InvariantCulture));
        }
        // Objects are counted per tag and sorted by tag, for example "Enemy 3, Player 1"; Untagged
        // objects are left to the next line.
        var tags = objects.Where(go => go.tag != "Untagged").GroupBy(go => go.tag).OrderBy(g => g.Key);
        Console.WriteLine("tags: " + string.Join(", ", tags.Select(g => g.Key + " " + g.Count())));
        // Only untagged objects without a RectTransform are counted, by name, so the UI built
        // through Scenes.Child stays out of this list.
        var untagged = objects.Where(go => go.tag == "Untagged" && go.GetComponent<RectTransform>() == null).GroupBy(go => go.name).OrderBy(g => g.Key);
        Console.WriteLine("untagged: " + string.Join(", ", untagged.Select(g => g.Key + " " + g.Count())));
        // Each distinct sound is listed once with its count, so three shots read "shot x3".
        var sounds = Host.TakeSounds().GroupBy(s => s);
        Console.WriteLine("sounds: " + string.Join(", ", sounds.Select(g => g.Key + " x" + g.Count())));
    }
}
