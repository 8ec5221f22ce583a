/*
 * Obstacle asset: a prefab to spawn plus an integer size.
 */
using UnityEngine;

public class Obstacle : ScriptableObject
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private int size;

    public GameObject Prefab => prefab;
    public int Size => size;
}
