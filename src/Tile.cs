/*
 * Occupancy of one grid cell: at most one obstacle id and one character id, with -1 meaning none
 * for each. An obstacle can be added only to a cell without one, while AddCharacter overwrites any
 * id already there. RemoveCharacter clears only when the given id matches, so removing an old
 * occupant can't evict a newer one.
 */
using UnityEngine;

public class Tile
{
    public Vector2Int IndexPosition { get; private set; }

    public int ObstacleId { get; private set; }

    public int CharacterId { get; private set; }

    public Tile (Vector2Int indexPosition)
    {
        this.IndexPosition = indexPosition;
        this.ObstacleId = -1;
        this.CharacterId = -1;
    }

    /// <summary>
    /// True when either an obstacle or a character is present; obstacle 2 with character -1 gives
    /// true.
    /// </summary>
    public bool IsOccuped()
    {
        if (ObstacleId != -1 || CharacterId != -1)
        {
            return true;
        }

        return false;
    }

    public bool IsObstacleOccuped()
    {
        if(ObstacleId != -1)
        {
            return true;
        }

        return false;
    }

    public bool IsCharacterOccuped()
    {
        if (CharacterId != -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// No occupancy check: a second AddCharacter replaces the first id.
    /// </summary>
    public void AddCharacter(int id)
    {
        CharacterId = id;
    }

    /// <summary>
    /// With CharacterId 4, RemoveCharacter(3) leaves 4 and RemoveCharacter(4) resets it to -1.
    /// </summary>
    public void RemoveCharacter(int characterId)
    {
        if (this.CharacterId == characterId)
        {
            this.CharacterId = -1;
        }
    }

    public void RemoveObstacle()
    {
        this.ObstacleId = -1;
    }

    /// <summary>
    /// Returns false and keeps the existing id when an obstacle is already there, so callers can
    /// detect overlapping placements.
    /// </summary>
    public bool AddObstacleId(int id)
    {
        if (IsObstacleOccuped())
        {
            return false;
        }

        this.ObstacleId = id;
        return true;
    }
}
