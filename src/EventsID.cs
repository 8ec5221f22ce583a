/*
 * String keys for EventManager events, each equal to its field name. The fields are mutable
 * statics, so senders and subscribers match only while they read the same value. Groups cover
 * movement and pattern requests, game and round flow, the pre-round screens, per-player input and
 * results.
 */
using UnityEngine;

public static class EventsID
{
    public static string MOVE = "MOVE";
    /// <summary>
    /// CharacterAI fires ASK_NEW_PATTERN with null args when its pattern runs out, then takes the
    /// SendPatternEvent sent on SEND_NEW_PATTERN.
    /// </summary>
    public static string ASK_NEW_PATTERN = "ASK_NEW_PATTERN";
    public static string SEND_NEW_PATTERN = "SEND_NEW_PATTERN";

    public static string GAME_START = "GAME_START";
    public static string GAME_END = "GAME_END";

    /// <summary>
    /// ReadyScreen fires START_ROUND after its countdown; CrosshairController enables shooting on
    /// it.
    /// </summary>
    public static string START_ROUND = "START_ROUND";
    public static string END_ROUND = "END_ROUND";

    /// <summary>
    /// CHOSE_PATTERNS carries PatternsScreen.PatternsArgs, and CHOSE_SPIES_CHARACTERS carries
    /// SpyScreen.SpiesArgs.
    /// </summary>
    public static string CHOSE_PATTERNS = "CHOSE_PATTERNS";
    public static string CHOSE_SPIES = "CHOSE_SPIES";

    public static string CHOSE_SPIES_CHARACTERS = "CHOSE_SPIES_CHARACTERS";

    /// <summary>
    /// SHOT carries RoundMediator.ShotArgs built from the clicked character's id.
    /// </summary>
    public static string SHOT = "SHOT";

    public static string DISPLAY_RESULT = "DISPLAY_RESULT";
    public static string UPDATE_ROUND = "UPDATE_ROUND";

    /// <summary>
    /// SHOW_EYES fires when the patterns countdown ends, and SHOW_READY when the spy countdown
    /// ends.
    /// </summary>
    public static string SHOW_PATTERNS = "SHOW_PATTERNS";
    public static string SHOW_EYES = "SHOW_EYES";
    public static string SHOW_SPY = "SHOW_SPY";
    public static string SHOW_READY = "SHOW_READY";

    /// <summary>
    /// InputController fires these with its PlayerInputArg; CharacterAI listens to the GO_* events
    /// and CANCEL.
    /// </summary>
    public static string GO_UP = "GO_UP";
    public static string GO_DOWN = "GO_DOWN";
    public static string GO_LEFT = "GO_LEFT";
    public static string GO_RIGHT = "GO_RIGHT";
    public static string FIRE = "FIRE";
    public static string CANCEL = "CANCEL";
    public static string PAUSE = "PAUSE";

    public static string COPS_FAIL = "COPS_FAIL";

    /// <summary>
    /// The ready and spy screens fire SWITCH_MENU with null args.
    /// </summary>
    public static string SWITCH_MENU = "SWITCH_MENU";

    public static string SPY_SUCESS = "SPY_SUCESS";
    public static string COP_SUCESS = "COP_SUCESS";

    public static string CLICK = "CLICK";
}
