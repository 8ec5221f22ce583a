/*
 * Builds and holds the tile grid for one round. InitWorld must run first: it stores the map chosen
 * by index and creates one Tile per cell. It then stamps the map's obstacles and places a
 * difficulty-dependent number of distinct characters on random free tiles. Last, it fires the spy
 * and target choice. Obstacles and characters take ids from the same Utils counter, so they never
 * share one. The GetTile overloads either check bounds and return null outside the map, or step to
 * a neighbour and wrap around the edges.
 */
using System.Collections.Generic;
using UnityEngine;


public class World
{
    private int mapId;

    /// <summary>
    /// Used only when the map lists no character counts.
    /// </summary>
    const int minimumCharactersAmmount = 2;

    public Map Map { get; private set; }
    public Difficulty Difficulty { get; private set; }

    public Tile[,] WorldArray { get; private set; }


    /// <summary>
    /// Keyed by the obstacle id stamped onto each tile the obstacle covers.
    /// </summary>
    public IDictionary<int, GameObject> ObstacleDict { get; private set; }
    public IDictionary<int, CharacterAI> CharacterDict { get; private set; }

    public void InitWorld(int mapId, Difficulty difficulty)
    {
        this.mapId = mapId;
        Difficulty = difficulty;
        Map = Singleton<ResourcesManager>.Instance.Maps[mapId];
        ObstacleDict = new Dictionary<int, GameObject>();
        CharacterDict = new Dictionary<int, CharacterAI>();
        
        CreateWorld();
        FillWorldWithObstacles();
        // The grid must exist before either fill step, since both go through GetTile.
        FillWorldWithCharacters();
    }

    private void CreateWorld()
    {
        WorldArray = new Tile[Map.Width, Map.Height];
        for (int i = 0; i < Map.Width; i++)
        {
            for (int j = 0; j < Map.Height; j++)
            {
                WorldArray[i, j] = new Tile(new Vector2Int(i, j));
            }
        }
    }

    private void FillWorldWithObstacles()
    {
        foreach (var placedObstacle in Map.Obstacles)
        {
            // A null tile, meaning an origin outside the map, still reaches PopulateNeighbor,
            // which then fails and spawns nothing; only an origin that already holds an obstacle
            // is logged.
            Tile tile = GetTile(placedObstacle.pos);
            if (tile == null || !tile.IsObstacleOccuped())
            {
                // The id is taken before placement, so a failed placement still uses up a number.
                int id = Utils.GetId();
                if (PopulateNeighbor(id, placedObstacle.pos, placedObstacle.obstacle.Size))
                {
                    Vector3 pos;
                    // Larger obstacles are spawned at their far corner: size 2 at (3,4) spawns at
                    // world (4, 0, 5).
                    if (placedObstacle.obstacle.Size > 1)
                    {
                        pos = new Vector3(placedObstacle.pos.x + (placedObstacle.obstacle.Size - 1), 0,
                            placedObstacle.pos.y + (placedObstacle.obstacle.Size - 1));
                    }
                    else
                    {
                        pos = new Vector3(placedObstacle.pos.x, 0,
                            placedObstacle.pos.y);
                    }

                    var go =
                        Object.Instantiate(placedObstacle.obstacle.Prefab, pos, Quaternion.identity);
                    ObstacleDict.Add(id, go);
                }
            }
            else
            {
                Debug.LogError("Positioning obstacle problem");
            } 
        }
    }

    /// <summary>
    /// Claims a size-by-size square from position towards +x and +y, all or nothing. Size 2 at
    /// (3,4) needs (3,4), (3,5), (4,4) and (4,5). If any of them is outside the map or already
    /// holds an obstacle, every tile claimed so far is released and false is returned.
    /// </summary>
    private bool PopulateNeighbor(int obstacleId, Vector2Int position, int size)
    {
        IList<Tile> tileToPositionObstacle = new List<Tile>();
        for (int i = 0; i < size; i++)
        {
            int toVerifyX = position.x + i;
            for (int j = 0; j < size; j++)
            {
                int toVerifyY = position.y + j;
                Tile tile = GetTile(toVerifyX, toVerifyY);

                if (tile != null && !tile.IsObstacleOccuped())
                {
                    tile.AddObstacleId(obstacleId);
                    tileToPositionObstacle.Add(tile);
                }
                else
                {
                    foreach (var claimedTile in tileToPositionObstacle)
                    {
                        claimedTile.RemoveObstacle();
                    }
                    tileToPositionObstacle.Clear();
                    return false;
                }
            }
        }

        return true;
    }

    private void FillWorldWithCharacters()
    {
        // The count comes from the map's list indexed by difficulty and clamped to its last entry,
        // so [4, 6, 8] with a difficulty value of 5 gives 8. It is then capped at the number of
        // character assets.
        int charactersAmmount = minimumCharactersAmmount;
        if (Map.CharactersAmmountList.Count > 0)
        {
            if ((int) Difficulty < Map.CharactersAmmountList.Count)
            {
                charactersAmmount = Map.CharactersAmmountList[(int) Difficulty];
            }
            else
            {
                charactersAmmount = Map.CharactersAmmountList[Map.CharactersAmmountList.Count - 1];
            }
        }

        List<Character> availableCharacters = new List<Character>();
        var charactersList = Singleton<ResourcesManager>.Instance.Characters;
        var charactersAvailableCount = charactersList.Count;
        for (int i = 0; i < charactersAvailableCount; i++)
        {
            availableCharacters.Add(charactersList[i]);
        }

        if (charactersAmmount > charactersAvailableCount)
        {
            charactersAmmount = charactersAvailableCount;
        }

        // Shuffling the copy and taking its first entries gives each placed character a different
        // asset.
        availableCharacters.Shuffle();

        for (int i = 0; i < charactersAmmount; i++)
        {
            int id = Utils.GetId();
            Vector2Int freePosition = FindFreeTile();
            Tile tile = GetTile(freePosition);
            var characterToPosition = availableCharacters[i];
            var instance = Object.Instantiate(characterToPosition.Prefab,
                new Vector3(freePosition.x, 0, freePosition.y),
                Quaternion.identity);
            CharacterAI characterAi = instance.AddComponent<CharacterAI>();
            characterAi.Init(freePosition, id, characterToPosition);
            
            // The tile and CharacterDict both record the id, which RoundMediator uses for turns
            // and shots.
            tile.AddCharacter(id);
            CharacterDict.Add(id, characterAi);
        }
        
        SelectSpyAndTarget();
    }

    /// <summary>
    /// The first character the key enumeration yields becomes the spy, and the one farthest from it
    /// in world space becomes the target. On a tie the earlier one is kept, because the comparison
    /// is strict.
    /// </summary>
    private void SelectSpyAndTarget()
    {
        float distance;
        float maxDistance = float.MinValue;

        CharacterAI target = null;
        CharacterAI spy = null;
        CharacterAI character = null;
        Vector3 initialPosition = Vector3.zero;
        foreach (var characterId in CharacterDict.Keys)
        {
            if (spy == null)
            {
                spy = CharacterDict[characterId];
                initialPosition = spy.transform.position;
            }
            else
            {
                character = CharacterDict[characterId];
                distance = Vector3.Distance(initialPosition, character.transform.position);
                if (distance > maxDistance)
                {
                    target = character;
                    maxDistance = distance;
                }
            }
        }
        
        // RoundMediator.OnChoseSpies receives these ids; the second event carries the two
        // characters' sprites.
        EventManager.Fire(EventsID.CHOSE_SPIES, new RoundMediator.SpySelectedArgs(spy.Id,
            target.Id));
        
        EventManager.Fire(EventsID.CHOSE_SPIES_CHARACTERS, new SpyScreen.SpiesArgs(spy.ScriptableCharacter.Sprite,
            target.ScriptableCharacter.Sprite));
    }

    /// <summary>
    /// Samples random cells until one is not occupied, so it returns only once such a cell exists.
    /// </summary>
    private Vector2Int FindFreeTile()
    {
        while (true)
        {
            int x = Random.Range(0, Map.Width);
            int y = Random.Range(0, Map.Height);
            Tile tile = GetTile(x,y);
            if (!tile.IsOccuped())
            {
                return new Vector2Int(x, y);
            }
        }
    }

    /// <summary>
    /// Returns null for any coordinate outside the map instead of throwing.
    /// </summary>
    public Tile GetTile(int x, int y)
    {
        if (x < Map.Width && y < Map.Height
                          && x >= 0 && y >= 0)
        {
            return WorldArray[x, y];
        }

        return null;
    }

    public Tile GetTile(Vector2Int index)
    {
        if (index.x < Map.Width && index.y < Map.Height
                          && index.x >= 0 && index.y >= 0)
        {
            return WorldArray[index.x, index.y];
        }

        return null;
    }
    
    /// <summary>
    /// Moves one step and wraps each axis on its own: with Width 8, Right from x 7 gives 0 and Left
    /// from 0 gives 7. Unlike the other overloads it never returns null for an in-range index.
    /// </summary>
    public Tile GetTile(Vector2Int index, Orientation orientationToNextTile)
    {
        int x = index.x;
        int y = index.y;
        switch (orientationToNextTile)
        {
            case Orientation.Stay:
                break;
            case Orientation.Up:
                y++;
                break;
            case Orientation.Down:
                y--;
                break;
            case Orientation.Right:
                x++;
                break;
            case Orientation.Left:
                x--;
                break;
        }
        
        if (x >= Map.Width)
        {
            x = 0;
        }

        if (x < 0)
        {
            x = Map.Width - 1;
        }

        if (y >= Map.Height)
        {
            y = 0;
        }

        if (y < 0)
        {
            y = Map.Height - 1;
        }

        return WorldArray[x, y];
    }

}
