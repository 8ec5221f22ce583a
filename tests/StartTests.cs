/*
 * Drives the game from boot through menu, credits and lobby, asserting on the text trace that
 * Play.Boot, Play.Run and Play.Take return, with lines such as "scene X", "sound Y", "image Name:
 * sprite", "active Name: bool" and "text Name: value". Inputs are written as an axis or button
 * name plus a device suffix, with an optional axis value. Every test starts with Play.Boot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot, input devices, menu, credits, lobby and sound, played through the start.
/// </summary>
public class StartTests
{
    [Fact]
    public void BootLoadsPreloadingLoadingThenMenuAndKeepsTheGameManager()
    {
        string printed = Play.Boot();

        // Only the scene lines are compared, so any other boot output does not affect the result.
        Assert.Equal(new[] { "scene Preloading", "scene Loading", "scene Menu" }, printed.Split('\n').Where(line => line.StartsWith("scene")));
        GameManager manager = Object.FindObjectOfType<GameManager>();
        Assert.True(manager != null);
        // Confirming on the menu loads the Lobby, and the same GameManager object must still exist
        // afterwards.
        Play.Run("FireK1");
        Assert.Same(manager, Object.FindObjectOfType<GameManager>());
        Assert.Equal(new[] { Player.Player1, Player.Player2 }, InputManager.Instance.ControllerDictionary.Keys);
    }

    /// <summary>
    /// With no joysticks the players use K1 and K2. With one joystick, Player1 keeps K1 and Player2
    /// takes J1. With two joysticks they use J1 and J2.
    /// </summary>
    [Theory]
    [InlineData(0, "K1", "K2")]
    [InlineData(1, "K1", "J1")]
    [InlineData(2, "J1", "J2")]
    public void EachDeviceSendsItsPlayersEvents(int joysticks, string first, string second)
    {
        Play.Boot(joysticks);
        var heard = new List<string>();
        foreach (string id in new[] { EventsID.GO_UP, EventsID.GO_DOWN, EventsID.GO_LEFT, EventsID.GO_RIGHT, EventsID.FIRE, EventsID.CANCEL, EventsID.PAUSE })
        {
            EventManager.Subscribe(id, e => heard.Add(id + " " + (e as PlayerInputArg).Player));
        }

        Play.Run("Vertical" + first + " -1", "Vertical" + first + " 1", "Horizontal" + first + " -1", "Horizontal" + first + " 1",
            "Fire" + first, "Cancel" + first, "Pause" + first, "Fire" + second);

        // An axis at -1 maps to GO_UP or GO_LEFT, and at +1 to GO_DOWN or GO_RIGHT.
        Assert.Equal(new[] { "GO_UP Player1", "GO_DOWN Player1", "GO_LEFT Player1", "GO_RIGHT Player1", "FIRE Player1", "CANCEL Player1", "PAUSE Player1", "FIRE Player2" }, heard);
    }

    [Fact]
    public void AnAxisFiresOnceAtFullTiltUntilReleased()
    {
        Play.Boot();
        int downs = 0;
        EventManager.Subscribe(EventsID.GO_DOWN, e => downs++);

        // The three held 1s fire once. After the drop through 0.5 to 0, the final 1 fires again,
        // giving 2.
        foreach (float value in new[] { 1f, 1f, 1f, 0.5f, 0f, 1f })
        {
            Input.Press("VerticalK1", value);
            Engine.Frame(Game.FrameTime);
        }

        Assert.Equal(2, downs);
    }

    [Fact]
    public void MenuWrapsAndOpensEachChoiceForPlayer1Only()
    {
        Play.Boot();

        // Player2 cannot drive the menu, and its input produces no output at all.
        Assert.Equal("", Play.Run("VerticalK2 1", "FireK2"));
        // Going up from Play wraps to Quit, and going down from Quit wraps back to Play.
        Assert.EndsWith("image Quit: quitOn\n", Play.Run("VerticalK1 -1"));
        Assert.EndsWith("image Play: playOn\n", Play.Run("VerticalK1 1"));
        // The confirm sound is printed before the Lobby scene line.
        Assert.StartsWith("sound switchMenu\nscene Lobby\n", Play.Run("FireK1"));
        Play.Run("CancelK1", "VerticalK1 1");
        Assert.Contains("scene Credits", Play.Run("FireK1"));
        Play.Run("CancelK1", "VerticalK1 -1");
        // Choosing Quit makes Game.Run return false and prints only "quit".
        Assert.False(Game.Run("FireK1"));
        Assert.Equal("quit\n", Play.Take());
    }

    [Fact]
    public void CreditsGoBackToMenuOnPlayer1sConfirmOrCancel()
    {
        Play.Boot();
        Play.Run("VerticalK1 1", "FireK1");

        // Player2's confirm and cancel are ignored on the credits screen.
        Assert.Equal("", Play.Run("FireK2", "CancelK2"));
        Assert.Contains("scene Menu", Play.Run("FireK1"));
        Play.Run("VerticalK1 1", "FireK1");
        Assert.Contains("scene Menu", Play.Run("CancelK1"));
    }

    [Fact]
    public void LobbyChoosesLocksUnlocksLeavesAndStarts()
    {
        Play.Boot();
        Play.Run("FireK1");

        Assert.EndsWith("active CopOverlay: True\n", Play.Run("HorizontalK1 1"));
        Assert.EndsWith("active SpyOverlay: True\n", Play.Run("HorizontalK1 1"));
        Assert.EndsWith("active CopOverlay: True\n", Play.Run("HorizontalK1 -1"));
        // Locking while the cop overlay is shown gives Player1 the cop icon and Player2 the spy
        // icon.
        string locked = Play.Run("FireK1");
        Assert.Contains("sound switchMenu", locked);
        Assert.Contains("image SpyIcon: player2\nimage CopIcon: player1\ntext Label: Press X to continue.", locked);
        // Once locked, moving and Player2's confirm both produce no output.
        Assert.Equal("", Play.Run("HorizontalK1 1", "FireK2"));
        // The first cancel unlocks and shows the cop overlay again; the second cancel leaves the
        // lobby.
        Assert.EndsWith("active CopOverlay: True\n", Play.Run("CancelK1"));
        Assert.Contains("scene Menu", Play.Run("CancelK1"));

        // Enters the lobby and locks without choosing a side, so the third confirm starts a round
        // with Player1 as spy.
        Play.Run("FireK1", "FireK1");
        Assert.Contains("scene Round", Play.Run("FireK1"));
        Assert.Equal(Player.Player1, GameManager.Instance.SpyPlayer);
        Assert.Equal(Player.Player2, GameManager.Instance.CopPlayer);
    }

    [Fact]
    public void TheLoopPlaysAtStartAndSoundsOutliveSceneLoads()
    {
        // The looping track starts right after the Preloading scene line.
        Assert.StartsWith("scene Preloading\nsound loop looping\n", Play.Boot());
        // The switchMenu sound comes first in the output, both when entering the lobby and when
        // leaving it.
        Assert.StartsWith("sound switchMenu\n", Play.Run("FireK1"));
        Assert.StartsWith("sound switchMenu\n", Play.Run("CancelK1"));
    }
}
