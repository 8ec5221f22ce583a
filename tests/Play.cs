using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start as its commands do, and returns what it printed.
/// </summary>
public static class Play
{
    private static readonly StringWriter output = new StringWriter();

    /// <summary>
    /// A new game, on an event bus cleared of what earlier tests left on it.
    /// </summary>
    public static string Boot(int joysticks = 0)
    {
        typeof(EventManager).GetField("container", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, new Dictionary<string, CustomEvent>());
        Console.SetOut(output);
        Take();
        Game.Boot(joysticks);
        return Take();
    }

    public static string Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Run(line);
        }
        return Take();
    }

    public static string Take()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// From the menu to the first round, with Player1 the spy.
    /// </summary>
    public static string ToRound()
    {
        return Run("FireK1", "FireK1", "FireK1");
    }

    /// <summary>
    /// Patterns, close eyes, the spy's confirm, both ready, countdown: the round has started.
    /// </summary>
    public static string Intro()
    {
        return Run("wait 3", "FireK1", "wait 3", "FireK1", "FireK2", "wait 3.2");
    }

    /// <summary>
    /// Every pattern stands still, so characters stay where they were placed.
    /// </summary>
    public static void StandStill()
    {
        ResourcesManager.Instance.Patterns.Clear();
        ResourcesManager.Instance.Patterns.Add(Scenes.Pattern("still", Orientation.Stay, Orientation.Stay, Orientation.Stay, Orientation.Stay));
    }

    public static Map UseMap(int width, int height, List<int> amounts, params Map.PlacedObstacle[] obstacles)
    {
        Map map = Scenes.Fill(ScriptableObject.CreateInstance<Map>(), new { width, height, obstacles = obstacles.ToList(), charactersAmmountList = amounts });
        ResourcesManager.Instance.Maps[0] = map;
        return map;
    }

    /// <summary>
    /// The name of the character whose sprite a portrait printed, e.g. SpyPortrait.
    /// </summary>
    public static string Portrait(string printed, string portrait)
    {
        return "Character" + Regex.Match(printed, "image " + portrait + ": character(\\d)").Groups[1].Value + "(Clone)";
    }

    /// <summary>
    /// Each active object's position, as show prints it.
    /// </summary>
    public static Dictionary<string, Vector3> Positions()
    {
        var positions = new Dictionary<string, Vector3>();
        foreach (Match m in Regex.Matches(Run("show"), @"^(\S+) \((\S+), (\S+), (\S+)\)", RegexOptions.Multiline))
        {
            positions[m.Groups[1].Value] = new Vector3(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture));
        }
        return positions;
    }

    public static Vector2Int Tile(Vector3 position)
    {
        return new Vector2Int((int)position.x, (int)position.z);
    }
}
