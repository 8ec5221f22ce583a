/*
 * Data asset pairing a prefab to spawn with a sprite; SpyItem shows that sprite in its Image.
 */
using UnityEngine;

public class Character : ScriptableObject
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private Sprite sprite;

    public GameObject Prefab => prefab;
    public Sprite Sprite => sprite;
}
