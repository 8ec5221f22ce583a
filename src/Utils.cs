/*
 * Hands out increasing integer ids from one static counter starting at 0.
 */
using UnityEngine;


public static class Utils
{
    public static int GetId()
    {
        return id++;
    }

    private static int id = 0;
}
