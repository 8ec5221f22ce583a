/*
 * Level asset holding the grid width and height, obstacle placements and a list of character
 * counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Map : ScriptableObject
{
    [SerializeField] private int width;
    [SerializeField] private int height;

    [SerializeField] private List<PlacedObstacle> obstacles;
    [SerializeField] private List<int> charactersAmmountList;

    public int Width => width;
    public int Height => height;
    public List<PlacedObstacle> Obstacles => obstacles;
    public List<int> CharactersAmmountList => charactersAmmountList;

    /// <summary>
    /// Serializable so Unity can edit and save the placements inside the Map asset; each pairs an
    /// Obstacle asset with a Vector2Int grid position.
    /// </summary>
    [Serializable]
    public class PlacedObstacle
    {
        public Obstacle obstacle;
        public Vector2Int pos;
    }
}
