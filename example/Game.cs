using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part of running the game. Frames advance a fixed 0.05 s of game
/// time, and commands come one a line.
/// </summary>
public static class Game
{
    public const float FrameTime = 0.05f;

    public static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--joysticks");
        Boot(at >= 0 ? int.Parse(args[at + 1]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>
    /// Makes the assets, loads Preloading and runs frames until the scenes stop changing.
    /// </summary>
    public static void Boot(int joysticks)
    {
        Engine.Begin(Scenes.Builders());
        Input.Plug(joysticks);
        Scenes.MakeAssets();
        SceneManager.LoadScene(ScenesID.PRELOADING);
        while (Engine.Frame(FrameTime))
        {
        }
    }

    /// <summary>
    /// Runs one command; returns false once the game has quit. An input is held for one frame and
    /// released on the next.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) / FrameTime); i > 0 && !Engine.HasQuit; i--)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "show":
                Show();
                break;
            case "click":
                Input.Click(Number(words[1]), Number(words[2]));
                Press();
                break;
            default:
                Input.Press(words[0], words.Length > 1 ? Number(words[1]) : 1);
                Press();
                break;
        }
        return !Engine.HasQuit;
    }

    private static void Press()
    {
        Engine.Frame(FrameTime);
        if (!Engine.HasQuit)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Prints each active object: name, position, and its text or sprite if it has one.
    /// </summary>
    private static void Show()
    {
        foreach (GameObject shown in Engine.Shown())
        {
            Vector3 p = shown.transform.position;
            string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##})", shown.name, p.x, p.y, p.z);
            Text text = shown.GetComponent<Text>();
            Image image = shown.GetComponent<Image>();
            Console.WriteLine(line + (text != null ? " " + text.text : "") + (image != null ? " " + image.sprite?.name : ""));
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
