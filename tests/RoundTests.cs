/*
 * Plays rounds and matches through Play, which boots a fresh game, feeds it command lines and
 * returns what it printed, then checks that printed text or the positions that "show" lists.
 * Play's console writer and event bus are static and shared, so every test begins with Play.Boot.
 * Some tests reach private members by reflection, such as RoundMediator's world, its
 * ProcessMovement and CharacterAI's currentPattern, to test move resolution and pattern handout
 * without playing the intro.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The round and the match played through the start, and the rules they rest on.
/// </summary>
public class RoundTests
{
    [Fact]
    public void RoundIntroRunsEachScreenInTurn()
    {
        Play.Boot();

        string round = Play.ToRound();
        Assert.Contains("text RoundCounter: Round: 1/3", round);
        // The first round prints exactly two pattern items.
        Assert.Equal(2, Regex.Matches(round, "image PatternItem\\(Clone\\): ").Count);
        Assert.Contains("active Patterns: True\ntext PatternsClock: 3 seconds to memorize them.", round);
        Assert.Contains("active CloseEyesScreen: True", Play.Run("wait 3"));
        // A cops' press at this step prints nothing; only the spy's FireK1 then opens
        // SpyContainer.
        Assert.Equal("", Play.Run("FireK2"));
        Assert.Contains("active SpyContainer: True\ntext SpyClock: 3 seconds to memorize them.", Play.Run("FireK1"));
        Assert.Contains("active ReadyScreen: True", Play.Run("wait 3"));
        Assert.Contains("text SpyText: Waiting for cops to be ready.", Play.Run("FireK1"));
        Assert.Contains("text CopText: 3 seconds before the round start.", Play.Run("FireK2"));
        // The wait runs a little past the three seconds the countdown text announces, so the ready
        // screen must have closed by then.
        Assert.EndsWith("active ReadyScreen: False\n", Play.Run("wait 3.2"));
    }

    [Fact]
    public void TheSpyStepsOnceAPressAndItsMoveEndsOnTheTile()
    {
        Play.Boot();
        Play.StandStill();
        // With StandStill and a 10 by 10 map, tile coordinates wrap modulo 10 in the moves built
        // below.
        Play.UseMap(10, 10, new List<int> { 3 });
        string spy = Play.Portrait(Play.ToRound(), "SpyPortrait");
        Play.Intro();
        Dictionary<string, Vector3> before = Play.Positions();
        Vector2Int from = Play.Tile(before[spy]);
        var moves = new Dictionary<string, Vector2Int>
        {
            { "HorizontalK1 1", new Vector2Int(1, 0) },
            { "HorizontalK1 -1", new Vector2Int(-1, 0) },
            { "VerticalK1 -1", new Vector2Int(0, 1) },
            { "VerticalK1 1", new Vector2Int(0, -1) },
        };
        // The test takes the first press whose wrapped target tile holds no listed object, so the
        // step cannot be bumped, e.g. from (9, 4) "HorizontalK1 1" leads to ((9 + 1 + 10) % 10, 4)
        // = (0, 4). "VerticalK1 -1" raises the tile's y, which is the world z.
        var move = moves.First(m => !before.Values.Select(Play.Tile).Contains(new Vector2Int((from.x + m.Value.x + 10) % 10, (from.y + m.Value.y + 10) % 10)));
        Vector2Int to = new Vector2Int((from.x + move.Value.x + 10) % 10, (from.y + move.Value.y + 10) % 10);

        // These timings hold: still on the start tile after 1.4 s, between tiles at 2.0 s, on the
        // new tile at 3.5 s and still there at 5.5 s, so one press gives one step.
        Play.Run(move.Key, "wait 1.4");
        Assert.Equal(before[spy], Play.Positions()[spy]);
        Play.Run("wait 0.6");
        Vector3 moving = Play.Positions()[spy];
        Assert.NotEqual(before[spy], moving);
        Assert.NotEqual(new Vector3(to.x, 0, to.y), moving);
        Play.Run("wait 1.5");
        Assert.Equal(new Vector3(to.x, 0, to.y), Play.Positions()[spy]);
        Play.Run("wait 2");
        Dictionary<string, Vector3> after = Play.Positions();
        Assert.Equal(new Vector3(to.x, 0, to.y), after[spy]);
        // Every other character keeps its place because StandStill left only a pattern of stays.
        Assert.All(before.Keys.Where(name => name.StartsWith("Character") && name != spy), name => Assert.Equal(before[name], after[name]));
    }

    [Fact]
    public void CopsCursorWrapsAndItsShotsClickMissOrHit()
    {
        Play.Boot();
        Play.StandStill();
        string target = Play.Portrait(Play.ToRound(), "TargetPortrait");
        Play.Intro();

        // Turning the cursor prints nothing. In Aim's convention "VerticalK2 1" lowers tile y, so
        // ending at z 9 after four such presses means the cursor wrapped past 0. Its height is 10.
        Assert.Equal("", Play.Run("HorizontalK2 -1", "VerticalK2 1", "VerticalK2 1", "VerticalK2 1", "VerticalK2 1"));
        Dictionary<string, Vector3> positions = Play.Positions();
        Assert.Equal(new Vector3(4, 10, 9), positions["Cursor"]);
        // The tile is the first one in row order, (i % 10, i / 10), that holds no object from
        // "show", so the shot lands on empty ground.
        Aim(Enumerable.Range(0, 100).Select(i => new Vector2Int(i % 10, i / 10)).First(tile => !positions.Values.Any(p => Play.Tile(p) == tile)));
        Assert.Equal("sound click\n", Play.Run("FireK2"));
        Aim(Play.Tile(positions[target]));
        // Shooting the target rather than the spy gives copsFail, and the next round starts after
        // a one-second wait.
        Assert.Equal("sound copsFail\n", Play.Run("FireK2"));

        string next = Play.Run("wait 1");
        Assert.Contains("scene Round", next);
        Assert.Contains("text RoundCounter: Round: 2/3", next);
        string spy = Play.Portrait(next, "SpyPortrait");
        Play.Intro();
        Aim(Play.Tile(Play.Positions()[spy]));
        // A hit on the spy in round 2 of 3 shows the result at once.
        Assert.StartsWith("sound copSuccess\nscene Result\n", Play.Run("FireK2"));
    }

    [Fact]
    public void AClickShootsACharacterOnlyOnceTheRoundHasStarted()
    {
        Play.Boot();
        Play.StandStill();
        string round = Play.ToRound();
        string target = Play.Portrait(round, "TargetPortrait");
        Dictionary<string, Vector3> positions = Play.Positions();
        Vector3 at = positions[target];
        string click = "click " + at.x + " " + at.z;
        // The scenery object carries a Collider and sits 5 units above the target. The later
        // copsFail shows that the click still counts as a shot on the target.
        new GameObject("Scenery").AddComponent<Collider>().transform.position = new Vector3(at.x, 5, at.z);

        // Before the intro ends, a click prints nothing.
        Assert.Equal("", Play.Run(click));
        Play.Intro();
        Assert.Equal("sound copsFail\n", Play.Run(click));
        Vector3 spy = positions[Play.Portrait(round, "SpyPortrait")];
        // After the first shot, a click on the spy's tile in the same round also prints nothing.
        Assert.Equal("", Play.Run("click " + spy.x + " " + spy.z));
    }

    [Fact]
    public void TheSpyBumpingItsTargetWinsTheRound()
    {
        Play.Boot();
        Play.StandStill();
        Play.UseMap(10, 10, new List<int> { 2 });
        string round = Play.ToRound();
        string spy = Play.Portrait(round, "SpyPortrait");
        string target = Play.Portrait(round, "TargetPortrait");
        Play.Intro();
        Dictionary<string, Vector3> positions = Play.Positions();
        Vector2Int from = Play.Tile(positions[spy]);
        Vector2Int to = Play.Tile(positions[target]);

        string printed = "";
        Vector2Int at = from;
        // The spy walks one tile a press, x first and then y, taking the shorter wrapped way
        // round. For example, from x 8 to x 1, ahead = (1 - 8 + 10) % 10 = 3, so step is +1: 8, 9,
        // 0, 1. The vertical press is sent as -step because "VerticalK1 -1" raises tile y.
        while (from != to)
        {
            bool across = from.x != to.x;
            int ahead = across ? (to.x - from.x + 10) % 10 : (to.y - from.y + 10) % 10;
            int step = ahead <= 5 ? 1 : -1;
            printed = Play.Run((across ? "HorizontalK1 " + step : "VerticalK1 " + -step), "wait 2");
            // at keeps the tile before the last step. The spy stays there, since the bump into the
            // target turns its last move into a stay.
            at = from;
            from = across ? new Vector2Int((from.x + step + 10) % 10, from.y) : new Vector2Int(from.x, (from.y + step + 10) % 10);
        }

        Assert.Contains("sound spySuccess", printed);
        // Once the spy has won, a click on the spy prints nothing.
        Assert.Equal("", Play.Run("click " + at.x + " " + at.y));
        Assert.Contains("text RoundCounter: Round: 2/3", Play.Run("wait 1"));
    }

    [Fact]
    public void TheSpyWinsAfterTheLastRoundAndTheCopsAtOnceOnAHit()
    {
        Play.Boot();
        Play.StandStill();
        string printed = Play.ToRound();
        for (int round = 1; round <= 3; round++)
        {
            Assert.Contains("text RoundCounter: Round: " + round + "/3", printed);
            string target = Play.Portrait(printed, "TargetPortrait");
            Play.Intro();
            Vector3 at = Play.Positions()[target];
            // Each round the cops shoot the target, then wait one second.
            printed = Play.Run("click " + at.x + " " + at.z, "wait 1");
        }
        // After three failed rounds the spy wins the match.
        Assert.Contains("scene Result\nsound spySuccess\nimage ResultImage: spy\n", printed);
        Assert.Contains("scene Menu", Play.Run("FireK2"));

        // A new match from the menu starts again at round 1, and there one hit on the spy ends it
        // for the cops.
        printed = Play.ToRound();
        Assert.Contains("text RoundCounter: Round: 1/3", printed);
        string spy = Play.Portrait(printed, "SpyPortrait");
        Play.Intro();
        Vector3 hit = Play.Positions()[spy];
        Assert.Equal("sound copSuccess\nscene Result\nimage ResultImage: cops\n", Play.Run("click " + hit.x + " " + hit.z));
    }

    [Fact]
    public void ClashingMovesTurnIntoStays()
    {
        Play.Boot();
        // The map is 5 by 5 with no characters and one obstacle at (2, 2). Move's arguments are
        // id, then from x and y, then to x and y.
        Play.UseMap(5, 5, new List<int>(), new Map.PlacedObstacle { obstacle = ResourcesManager.Instance.Obstacles[0], pos = new Vector2Int(2, 2) });
        InformationMovement onObstacle = Move(1, 3, 2, 2, 2);
        InformationMovement blocked = Move(2, 1, 2, 2, 2);
        InformationMovement behind = Move(3, 0, 2, 1, 2);
        InformationMovement left = Move(4, 0, 0, 1, 0);
        InformationMovement right = Move(5, 2, 0, 1, 0);
        InformationMovement walker = Move(6, 3, 4, 4, 4);
        InformationMovement standing = Move(7, 4, 4, 4, 4);
        InformationMovement free = Move(8, 0, 3, 1, 3);

        Resolve(onObstacle, blocked, behind, left, right, walker, standing, free);

        // An obstacle gives characterBumped -1.
        Assert.Equal(-1, onObstacle.characterBumped);
        // behind is bumped by id 2 because blocked, stopped by the obstacle, stays on the tile
        // that behind was entering.
        Assert.Equal(2, behind.characterBumped);
        // left and right both aim at (1, 0) and bump each other, 4 with 5. walker enters
        // standing's tile and both record the other, 6 with 7.
        Assert.Equal(new[] { 5, 4, 7, 6 }, new[] { left, right, walker, standing }.Select(m => m.characterBumped));
        Assert.All(new[] { onObstacle, blocked, behind, left, right, walker, standing }, m => Assert.True(m.isBumped && m.To == m.From));
        Assert.False(free.isBumped);
        // free clashes with nothing and keeps its move to (1, 3).
        Assert.Equal(new Vector2Int(1, 3), free.To);
    }

    [Fact]
    public void APatternCharacterAsksForANewPatternWhenItsStepsRunOut()
    {
        Play.Boot();
        CharacterAI walker = new GameObject("Walker").AddComponent<CharacterAI>();
        walker.Init(new Vector2Int(1, 1), 99, null);
        Pattern pattern = Scenes.Pattern("two", Orientation.Right, Orientation.Up);
        int asked = 0;
        // The subscriber counts the requests and answers each one with the same two-step pattern.
        EventManager.Subscribe(EventsID.ASK_NEW_PATTERN, e =>
        {
            asked++;
            EventManager.Fire(EventsID.SEND_NEW_PATTERN, new SendPatternEvent(pattern));
        });

        // The first call already asks, since the walker has no pattern yet.
        Assert.Equal(Orientation.Right, walker.GetNextMovement());
        Assert.True(walker.Move(Move(99, 1, 1, 2, 1)));
        Assert.Equal(Orientation.Up, walker.GetNextMovement());
        // Here To equals From, and Move returns false. The earlier real step returned true.
        Assert.False(walker.Move(Move(99, 2, 1, 2, 1)));
        Assert.Equal(1, asked);
        // With both steps used, this call asks a second time.
        Assert.Equal(Orientation.Right, walker.GetNextMovement());
        Assert.Equal(2, asked);
        // Only the one real move changed the tile.
        Assert.Equal(new Vector2Int(2, 1), walker.CurrentTilePosition);
    }

    [Fact]
    public void APlayersCharacterMovesOnceAPressOfItsOwnPlayer()
    {
        Play.Boot();
        CharacterAI spy = new GameObject("Spy").AddComponent<CharacterAI>();
        spy.Init(new Vector2Int(1, 1), 98, null);
        spy.PlayerControl(Player.Player1);

        // Player2's press is ignored by a character that Player1 controls.
        EventManager.Fire(EventsID.GO_LEFT, new PlayerInputArg(Player.Player2));
        Assert.Equal(Orientation.Stay, spy.GetNextMovement());
        EventManager.Fire(EventsID.GO_LEFT, new PlayerInputArg(Player.Player1));
        Assert.Equal(Orientation.Left, spy.GetNextMovement());
        Assert.True(spy.Move(Move(98, 1, 1, 0, 1)));
        // The press is used up by the move, so the character stays until the next press.
        Assert.Equal(Orientation.Stay, spy.GetNextMovement());
    }

    [Fact]
    public void ASecondRoundsCharactersWalkTheirOwnRoundsPatterns()
    {
        Play.Boot();
        Play.ToRound();
        // The patterns are swapped after round 1 is built, so only round 2 can hand them out.
        ResourcesManager.Instance.Patterns.Clear();
        ResourcesManager.Instance.Patterns.Add(Scenes.Pattern("east", Orientation.Right, Orientation.Right));
        ResourcesManager.Instance.Patterns.Add(Scenes.Pattern("west", Orientation.Left, Orientation.Left));
        EventManager.Fire(EventsID.END_ROUND, new GameManager.RoundArgs(false));
        Assert.Contains("text RoundCounter: Round: 2/3", Play.Run("wait 0.1"));

        EventManager.Fire(EventsID.START_ROUND, null);
        Play.Run("wait 2.1");

        RoundMediator round = Object.FindObjectOfType<RoundMediator>();
        World world = (World)typeof(RoundMediator).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(round);
        FieldInfo current = typeof(CharacterAI).GetField("currentPattern", BindingFlags.NonPublic | BindingFlags.Instance);
        List<object> walked = world.CharacterDict.Values.Select(character => current.GetValue(character)).Where(pattern => pattern != null).ToList();
        Assert.Equal(4, walked.Count);
        // Each pattern walked comes from the new round's own patternList. Four characters hold one
        // after 2.1 s.
        Assert.All(walked, pattern => Assert.Contains(pattern, round.patternList));
    }

    private static InformationMovement Move(int id, int fromX, int fromY, int toX, int toY)
    {
        return new InformationMovement(id, new Vector2Int(fromX, fromY), new Vector2Int(toX, toY));
    }

    /// <summary>
    /// RoundMediator's resolution of one turn's moves, on the map in use.
    /// </summary>
    private static void Resolve(params InformationMovement[] moves)
    {
        // The RoundMediator gets a fresh World for map 0 through reflection, and its private
        // ProcessMovement is called directly, with no scene or intro. The moves are resolved in
        // place, so the test then reads characterBumped, isBumped and To off the same objects.
        RoundMediator round = new GameObject("Round").AddComponent<RoundMediator>();
        World world = new World();
        world.InitWorld(0, Difficulty.Easy);
        typeof(RoundMediator).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(round, world);
        typeof(RoundMediator).GetProperty("InformationMovementList").SetValue(round, moves.ToList());
        typeof(RoundMediator).GetMethod("ProcessMovement", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(round, null);
    }

    /// <summary>
    /// Moves the cop's cursor onto the tile, a press a step.
    /// </summary>
    private static void Aim(Vector2Int tile)
    {
        Vector2Int cursor = Play.Tile(Play.Positions()["Cursor"]);
        // The cursor moves without wrapping, x first and then y, and "VerticalK2 1" lowers tile y.
        // For example, from (4, 9) to (0, 0) it takes four "HorizontalK2 -1" and nine "VerticalK2
        // 1" presses.
        for (int x = cursor.x; x != tile.x; x += x < tile.x ? 1 : -1)
        {
            Play.Run(x < tile.x ? "HorizontalK2 1" : "HorizontalK2 -1");
        }
        for (int y = cursor.y; y != tile.y; y += y < tile.y ? 1 : -1)
        {
            Play.Run(y < tile.y ? "VerticalK2 -1" : "VerticalK2 1");
        }
    }
}
