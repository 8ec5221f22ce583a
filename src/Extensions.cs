/*
 * List helpers for random picks and in-place shuffling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static int GetRandomElementIndex<T>(this IList<T> listElement)
    {
        // An empty list gives -1 instead of throwing; the int Random.Range excludes its upper
        // bound, so results run from 0 to Count-1.
        if(listElement.Count <= 0)
        {
            return -1;
        }
        return Random.Range(0, listElement.Count);
    }

    public static T GetRandomElement<T>(this IList<T> listElement)
    {
        if(listElement.Count <= 0)
        {
            // An empty list gives default(T), which for reference types can't be told apart from a
            // stored null.
            return default(T);
        }
        return listElement[Random.Range(0, listElement.Count)];
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        // Uses a new System.Random on each call, separate from UnityEngine.Random.
        System.Random rng = new System.Random();
        int n = list.Count;
        // Fisher–Yates shuffle: for n from Count-1 down to 1, swap slot n with a random k in 0..n.
        // With Count 3, k is drawn from 0..2 and then from 0..1.
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
