/*
 * Asset holding an ordered list of orientations, which CharacterAI plays one per Move, plus a
 * display sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pattern : ScriptableObject
{
    [SerializeField] private List<Orientation> steps;
    [SerializeField] private Sprite sprite;

    public List<Orientation> Steps => steps;
    public Sprite Sprite => sprite;
}
