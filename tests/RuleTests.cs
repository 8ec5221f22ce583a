/*
 * Checks the game's core rules with xUnit. Most tests boot the game, load a map through
 * Play.UseMap (width, height, character amounts, obstacle placements), initialise a World and
 * assert on its dictionaries and tiles. Logged lines are read back with Play.Take and compared as
 * exact strings. Tile and the list extensions are tested on their own, without booting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: the event bus, World, Tile and Extensions.
/// </summary>
public class RuleTests
{
    [Fact]
    public void EventBusRunsListenersInOrderAndTakesRemovalsFromTheNextFire()
    {
        Play.Boot();
        var heard = new List<string>();
        // Kept in a variable so the same delegate can later be passed to Unsubscribe; a second
        // lambda written out separately would be a different delegate.
        UnityEngine.Events.UnityAction<EventArgs> second = e => heard.Add("second");
        EventManager.Subscribe("TEST", e =>
        {
            heard.Add("first");
            // Removing "second" inside the first listener must not stop it from running in the
            // current fire, only in the next one.
            EventManager.Unsubscribe("TEST", second);
        });
        EventManager.Subscribe("TEST", second);

        EventManager.Fire("TEST", null);
        EventManager.Fire("TEST", null);
        // An id with no subscribers is expected to log nothing, since the only output read below
        // is the null-listener warning.
        EventManager.Fire("NOBODY", null);
        EventManager.Subscribe("TEST", null);

        // Trace: the first fire gives "first" then "second", and the second fire gives only
        // "first".
        Assert.Equal(new[] { "first", "second", "first" }, heard);
        Assert.Equal("warning The UnityAction you tried to register with id \"TEST\" is null.\n", Play.Take());
    }

    [Fact]
    public void ObstaclesArePlacedAllOrNothing()
    {
        Play.Boot();
        Obstacle rock = ResourcesManager.Instance.Obstacles[0];
        Obstacle house = ResourcesManager.Instance.Obstacles[1];
        // The last placement lies off the 4x4 grid. The whole list must yield exactly one error
        // line, and tiles such as (2,0), (2,1) and (3,3) must stay free, so a rejected obstacle
        // marks none of its tiles.
        Play.UseMap(4, 4, new List<int> { 2 },
            Place(house, 0, 0),
            Place(rock, 1, 1),
            Place(rock, 3, 0),
            Place(house, 2, 0),
            Place(house, 3, 3),
            Place(rock, 4, 1));

        World world = new World();
        world.InitWorld(0, Difficulty.Easy);

        Assert.Equal("error Positioning obstacle problem\n", Play.Take());
        Assert.Equal(2, world.ObstacleDict.Count);
        Assert.True(world.GetTile(1, 1).IsObstacleOccuped());
        Assert.False(world.GetTile(2, 0).IsObstacleOccuped());
        Assert.False(world.GetTile(2, 1).IsObstacleOccuped());
        Assert.False(world.GetTile(3, 3).IsObstacleOccuped());
        // A coordinate past the grid returns null rather than wrapping.
        Assert.Null(world.GetTile(4, 0));
        Assert.Equal(new Vector3(1, 0, 1), world.ObstacleDict.Values.First().transform.position);
    }

    /// <summary>
    /// Rows: Normal takes the second entry, 4. Hard, past the end of a one-entry list, takes its
    /// last, 3. A request of 9 is held to 6, which the test name ties to the assets. An empty list
    /// yields 2.
    /// </summary>
    [Theory]
    [InlineData(Difficulty.Normal, new[] { 3, 4, 5 }, 4)]
    [InlineData(Difficulty.Hard, new[] { 3 }, 3)]
    [InlineData(Difficulty.Easy, new[] { 9 }, 6)]
    [InlineData(Difficulty.Easy, new int[0], 2)]
    public void CharacterAmountFollowsDifficultyTheListsEndAndTheAssets(Difficulty difficulty, int[] amounts, int expected)
    {
        Play.Boot();
        Play.UseMap(10, 10, amounts.ToList());

        World world = new World();
        world.InitWorld(0, difficulty);

        Assert.Equal(expected, world.CharacterDict.Count);
        // Each character's current tile must record that character's id, so the dictionary and the
        // grid agree.
        Assert.All(world.CharacterDict, pair => Assert.Equal(pair.Key, world.GetTile(pair.Value.CurrentTilePosition).CharacterId));
    }

    [Fact]
    public void TheFirstCharacterIsTheSpyAndTheFarthestItsTarget()
    {
        Play.Boot();
        Play.UseMap(10, 10, new List<int> { 6 });
        RoundMediator.SpySelectedArgs chosen = null;
        SpyScreen.SpiesArgs sprites = null;
        EventManager.Subscribe(EventsID.CHOSE_SPIES, e => chosen = e as RoundMediator.SpySelectedArgs);
        EventManager.Subscribe(EventsID.CHOSE_SPIES_CHARACTERS, e => sprites = e as SpyScreen.SpiesArgs);

        World world = new World();
        world.InitWorld(0, Difficulty.Easy);

        // The spy is expected to be the first character in CharacterDict's enumeration order.
        CharacterAI spy = world.CharacterDict.Values.First();
        CharacterAI target = world.CharacterDict[chosen.TargetId];
        Assert.Equal(spy.Id, chosen.SpyId);
        // The target must be at least as far from the spy as every other character; ties are
        // allowed.
        Assert.All(world.CharacterDict.Values, other => Assert.True(
            Vector3.Distance(spy.transform.position, other.transform.position) <= Vector3.Distance(spy.transform.position, target.transform.position)));
        // The sprites event must carry the very same sprite objects, not copies.
        Assert.Same(spy.ScriptableCharacter.Sprite, sprites.spy);
        Assert.Same(target.ScriptableCharacter.Sprite, sprites.target);
    }

    [Fact]
    public void StepsWrapAtEachEdge()
    {
        Play.Boot();
        Play.UseMap(4, 3, new List<int>());
        World world = new World();
        world.InitWorld(0, Difficulty.Easy);

        // On this 4-wide, 3-high map, Up raises y and Down lowers it. So Up from y=2 wraps to y=0,
        // Down from y=0 wraps to y=2, and Stay returns the same tile.
        Assert.Equal(new Vector2Int(0, 1), world.GetTile(new Vector2Int(3, 1), Orientation.Right).IndexPosition);
        Assert.Equal(new Vector2Int(3, 1), world.GetTile(new Vector2Int(0, 1), Orientation.Left).IndexPosition);
        Assert.Equal(new Vector2Int(2, 0), world.GetTile(new Vector2Int(2, 2), Orientation.Up).IndexPosition);
        Assert.Equal(new Vector2Int(2, 2), world.GetTile(new Vector2Int(2, 0), Orientation.Down).IndexPosition);
        Assert.Equal(new Vector2Int(2, 0), world.GetTile(new Vector2Int(2, 0), Orientation.Stay).IndexPosition);
    }

    [Fact]
    public void OnlyTheOccupantClearsATileAndAnObstacleIsNotReplaced()
    {
        // A bare Tile needs no booted game.
        Tile tile = new Tile(new Vector2Int(0, 0));
        tile.AddCharacter(1);
        tile.AddCharacter(2);

        // Id 1 stopped being the occupant once 2 was added, so removing it leaves 2 in place.
        tile.RemoveCharacter(1);
        Assert.Equal(2, tile.CharacterId);
        tile.RemoveCharacter(2);
        Assert.False(tile.IsOccuped());

        // AddObstacleId reports success. A second id is refused and the first one is kept.
        Assert.True(tile.AddObstacleId(5));
        Assert.False(tile.AddObstacleId(6));
        Assert.Equal(5, tile.ObstacleId);
    }

    [Fact]
    public void AnEmptyListHasNoRandomElement()
    {
        var empty = new List<Pattern>();

        // For an empty list, -1 and null mean there is no element.
        Assert.Equal(-1, empty.GetRandomElementIndex());
        Assert.Null(empty.GetRandomElement());
    }

    private static Map.PlacedObstacle Place(Obstacle obstacle, int x, int y)
    {
        return new Map.PlacedObstacle { obstacle = obstacle, pos = new Vector2Int(x, y) };
    }
}
