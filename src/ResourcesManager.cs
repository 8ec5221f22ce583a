/*
 * Holds inspector-assigned lists of characters, obstacles, patterns and maps and exposes them
 * through getter-only properties. The object is kept across scene loads, so other code reaches the
 * same lists through the singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager : Singleton<ResourcesManager>
{
    [Header("Characters")]
    [SerializeField]
    private List<Character> characters;
    [Header("Obstacles")]
    [SerializeField]
    private List<Obstacle> obstacles;
    [Header("Patterns")]
    [SerializeField]
    private List<Pattern> patterns;
    [Header("Map")]
    [SerializeField]
    private List<Map> maps;

    void Start ()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The property returns the list itself, so a caller that adds or removes items changes the
    /// shared list.
    /// </summary>
    public List<Character> Characters
    {
        get
        {
            return characters;
        }
    }

    public List<Obstacle> Obstacles
    {
        get
        {
            return obstacles;
        }
    }

    public List<Pattern> Patterns
    {
        get
        {
            return patterns;
        }
    }

    public List<Map> Maps
    {
        get
        {
            return maps;
        }
    }
}
