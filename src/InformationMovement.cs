/*
 * One character's intended move from one tile to another. To stays public and writable;
 * CharacterAI.Move compares it with the current tile to choose between moving and bumping.
 */
using UnityEngine;

public class InformationMovement
{
    public int characterId { get; private set; }
    public Vector2Int From;
    public Vector2Int To;

    public bool isBumped { get; private set; }
    public int characterBumped { get; private set; }

    public InformationMovement(int id, Vector2Int from, Vector2Int to)
    {
        this.characterId = id;
        this.From = from;
        this.To = to;
        this.isBumped = false;
        this.characterBumped = -1;
    }

    /// <summary>
    /// Marks the move as bumped; the default -1 names no character, the same value the constructor
    /// uses for none.
    /// </summary>
    public void DoBump(int characterBumped = -1)
    {
        this.isBumped = true;
        this.characterBumped = characterBumped;
    }
}
