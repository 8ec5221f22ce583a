/*
 * Scene names as strings; each must match a scene in the build for a load by name to succeed.
 */
using UnityEngine;

public static class ScenesID
{
    public static string PRELOADING = "Preloading";
    public static string LOADING = "Loading";
    public static string MENU = "Menu";
    public static string CREDITS = "Credits";
    public static string LOBBY = "Lobby";
    public static string ROUND = "Round";
    public static string RESULT = "Result";
}
