/*
 * Runs one round of a spy-versus-cops game on a tile grid. Start picks the patterns, builds a
 * World whose CHOSE_SPIES event sets spyId and targetId, and gives the spy character to the spy
 * player. START_ROUND then starts the turn clock and gives the cop player the cursor. Each turn
 * collects every character's next step, resolves collisions and obstacles by bumping, applies the
 * moves that survive and checks whether the spy bumped into the target. The round ends there or on
 * a SHOT event, and the started flag lets only the first ending take effect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


public class RoundMediator : MonoBehaviour
{

    [SerializeField] private Difficulty difficulty;

    [SerializeField] private float time = 2;

    public IList<Pattern> patternList { get; private set; }

    /// <summary>
    /// Filled at the start of each turn and cleared at its end by ProcessTurn.
    /// </summary>
    public IList<InformationMovement> InformationMovementList { get; private set; }

    [SerializeField] private GameObject cursor;
    [SerializeField] private RectTransform copsFailed;
    [SerializeField] private RectTransform spyWon;
    /// <summary>
    /// Length of the scale-up tween that shows a result banner before END_ROUND is fired.
    /// </summary>
    [SerializeField] private float scaleDuration;
    
    /// <summary>
    /// How many patterns CreatePatternList keeps after shuffling; a value at or above the available
    /// count keeps them all.
    /// </summary>
    public int nbPattern = 2;
    
    private World world;
    private float timer;
    /// <summary>
    /// Gates both the turn clock and OnShotEvent; StartRound sets it and whichever ending comes
    /// first clears it.
    /// </summary>
    private bool started;
    
   
    
    private int spyId;
    private int targetId;

    private Vector2Int cursorPosition;
    private CharacterAI spy;
    /// <summary>
    /// Input events carry a Player, and the handlers compare it with this one so the spy player's
    /// input never moves the cursor or fires.
    /// </summary>
    private Player copPlayer;
    
    
    void Update()
    {
        if (started)
        {
            timer += Time.deltaTime;

            // The timer is reset to zero rather than reduced by time, so at most one turn runs per
            // frame and any overshoot is dropped.
            if (timer >= time)
            {
                timer = 0;
                ProcessTurn();
            }
        }
    }

    void Start()
    {
        CreatePatternList();
        InformationMovementList = new List<InformationMovement>();
        // This subscription comes before the World is created because InitWorld fires CHOSE_SPIES,
        // and its handler sets the spyId read a few lines below.
        EventManager.Subscribe(EventsID.CHOSE_SPIES, OnChoseSpies);
        world = new World();
        world.InitWorld(Singleton<ResourcesManager>.Instance.Maps.GetRandomElementIndex(), difficulty);
        timer = 0;
        started = false;

        
        // The cursor starts at the horizontal centre, two rows below the vertical centre; on a 10
        // by 10 map that is (5, 3). Grid x and y map to world x and z, and the cursor is drawn at
        // height 10.
        cursorPosition = new Vector2Int(world.Map.Width/2, world.Map.Height / 2 - 2);
        cursor.transform.position = new Vector3(cursorPosition.x, 10, cursorPosition.y);
        
        spy = world.CharacterDict[spyId];
        spy.PlayerControl(Singleton<GameManager>.Instance.SpyPlayer);

        EventManager.Subscribe(EventsID.ASK_NEW_PATTERN, SendNewPattern);
        EventManager.Subscribe(EventsID.SHOT, OnShotEvent);
        EventManager.Subscribe(EventsID.START_ROUND, StartRound);

        EventManager.Fire(EventsID.SHOW_PATTERNS, null);
    }

    /// <summary>
    /// Called only from StartRound, so cursor movement and firing stay unsubscribed until the round
    /// begins.
    /// </summary>
    void GivePlayerCopControl(Player copPlayer)
    {
        this.copPlayer = copPlayer;
        EventManager.Subscribe(EventsID.GO_LEFT, MoveCursorToLeft);
        EventManager.Subscribe(EventsID.GO_RIGHT, MoveCursorToRight);
        EventManager.Subscribe(EventsID.GO_UP, MoveCursorToUp);
        EventManager.Subscribe(EventsID.GO_DOWN, MoveCursorToDown);
        EventManager.Subscribe(EventsID.FIRE, Fire);
    }

    void MoveCursorToLeft(EventArgs e)
    {
        PlayerInputArg playerInput = e as PlayerInputArg;
        if (playerInput.Player == copPlayer)
        {
            // Wraps at the edges: on a map 10 wide, moving left from x 0 gives 9.
            cursorPosition = new Vector2Int(GetNextIndexTileId(cursorPosition.x, Orientation.Left),
                cursorPosition.y);
            cursor.transform.position = new Vector3(cursorPosition.x, 10, cursorPosition.y);
        }
    }

    void MoveCursorToRight(EventArgs e)
    {
        PlayerInputArg playerInput = e as PlayerInputArg;
        if (playerInput.Player == copPlayer)
        {
            cursorPosition = new Vector2Int(GetNextIndexTileId(cursorPosition.x, Orientation.Right),
                cursorPosition.y);
            cursor.transform.position = new Vector3(cursorPosition.x, 10, cursorPosition.y);
        }
    }

    void MoveCursorToUp(EventArgs e)
    {
        PlayerInputArg playerInput = e as PlayerInputArg;
        if (playerInput.Player == copPlayer)
        {
            cursorPosition = new Vector2Int(cursorPosition.x,
                GetNextIndexTileId(cursorPosition.y, Orientation.Up));
            cursor.transform.position = new Vector3(cursorPosition.x, 10, cursorPosition.y);
        }
    }

    void MoveCursorToDown(EventArgs e)
    {
        PlayerInputArg playerInput = e as PlayerInputArg;
        if (playerInput.Player == copPlayer)
        {
            cursorPosition = new Vector2Int(cursorPosition.x,
                GetNextIndexTileId(cursorPosition.y, Orientation.Down));
            cursor.transform.position = new Vector3(cursorPosition.x, 10, cursorPosition.y);
        }
    }

    void Fire(EventArgs e)
    {
        PlayerInputArg playerInput = e as PlayerInputArg;
        if (playerInput.Player == copPlayer)
        {
            Tile tileClicked = world.GetTile(cursorPosition);
            // -1 marks a tile with no character; an occupied tile raises SHOT, which OnShotEvent
            // resolves, and an empty one only raises CLICK.
            if (tileClicked.CharacterId != -1)
            {
                EventManager.Fire(EventsID.SHOT, new ShotArgs(tileClicked.CharacterId));
            }
            else
            {
                EventManager.Fire(EventsID.CLICK, null);
            }
        }
    }

    /// <summary>
    /// Steps one coordinate and wraps it around the matching map dimension; Up and Right add one,
    /// Down and Left subtract one, and Stay returns the value unchanged without a bounds check.
    /// With Height 6, Up from y 5 gives 6, which wraps to 0.
    /// </summary>
    int GetNextIndexTileId(int value, Orientation orientation)
	{
		switch (orientation)
		{
			case Orientation.Stay:
				break;
			case Orientation.Up:
				value++;
				break;
			case Orientation.Down:
				value--;
				break;
			case Orientation.Right:
				value++;
				break;
			case Orientation.Left:
				value--;
				break;
		}

		
		if (orientation == Orientation.Left || orientation == Orientation.Right)
		{
			if (value >= world.Map.Width)
			{
				value = 0;
			}

			if (value < 0)
			{
				value = world.Map.Width - 1;
			}
		}

		if (orientation == Orientation.Up || orientation == Orientation.Down)
		{
			if (value >= world.Map.Height)
			{
				value = 0;
			}

			if (value < 0)
			{
				value = world.Map.Height - 1;
			}
		}

		return value;
	}

    void StartRound(EventArgs args)
    {
        started = true;
        GivePlayerCopControl(Singleton<GameManager>.Instance.CopPlayer);
    }


    /// <summary>
    /// Removes all nine handlers, including the input ones that only StartRound subscribes; keep
    /// this list in step with Start and GivePlayerCopControl.
    /// </summary>
    void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.SHOT, OnShotEvent);
        EventManager.Unsubscribe(EventsID.GO_LEFT, MoveCursorToLeft);
        EventManager.Unsubscribe(EventsID.GO_RIGHT, MoveCursorToRight);
        EventManager.Unsubscribe(EventsID.GO_UP, MoveCursorToUp);
        EventManager.Unsubscribe(EventsID.GO_DOWN, MoveCursorToDown);
        EventManager.Unsubscribe(EventsID.FIRE, Fire);
        EventManager.Unsubscribe(EventsID.CHOSE_SPIES, OnChoseSpies);
        EventManager.Unsubscribe(EventsID.START_ROUND, StartRound);
        EventManager.Unsubscribe(EventsID.ASK_NEW_PATTERN, SendNewPattern);
    }

    void SendNewPattern(EventArgs e)
    {
        // Picks at random from the trimmed list, so only the patterns announced by CHOSE_PATTERNS
        // are ever sent.
        EventManager.Fire(EventsID.SEND_NEW_PATTERN, new SendPatternEvent(patternList.GetRandomElement()));
    }

    void CreatePatternList()
    {
        patternList = new List<Pattern>(Singleton<ResourcesManager>.Instance.Patterns);
        patternList.Shuffle();

        // Removes from the end down to index nbPattern: with 5 patterns and nbPattern 2, indices
        // 4, 3 and 2 go, leaving the first two of the shuffled order.
        for (int i = patternList.Count - 1; i >= nbPattern; i--)
        {
            patternList.RemoveAt(i);
        }

        EventManager.Fire(EventsID.CHOSE_PATTERNS, new PatternsScreen.PatternsArgs(patternList));
    }

    /// <summary>
    /// Movements must be resolved before they are applied, the end check runs after the moves, and
    /// the list is cleared last so the next turn does not append to this turn's entries.
    /// </summary>
    void ProcessTurn()
    {
        PopulateMovementToProcess();
        ProcessMovement();
        UpdateMovement();
        VerifiyEndRound();
        InformationMovementList.Clear();
    }

    void VerifiyEndRound()
    {
        // A bump records the id of the character it collided with (-1 for an obstacle), so the spy
        // wins when its move collides with the target's.
        if (spy.LastInformationMovement.characterBumped == targetId)
        {
            // Clearing started stops further turns while the banner animates.
            started = false;
            EventManager.Fire(EventsID.SPY_SUCESS, null);
            spyWon.DOScale(1, scaleDuration).OnComplete(() =>
            {
                // END_ROUND carries false here as it does after a missed shot; only a shot on the
                // spy sends true. The banner is shrunk back to zero afterwards so it is hidden
                // again.
                EventManager.Fire(EventsID.END_ROUND, new GameManager.RoundArgs(false));
                spyWon.localScale = Vector2.zero;
            });
        }
    }

    void UpdateMovement()
    {
        for (int i = 0; i < InformationMovementList.Count; i++)
        {
            UpdateWorld(InformationMovementList[i]);
        }
    }

    void UpdateWorld(InformationMovement information)
    {
        CharacterAI characterAI = world.CharacterDict[information.characterId];
        
        // Tile occupancy changes only when the character accepts the move; a rejected move leaves
        // both tiles untouched.
        if (characterAI.Move(information))
        {
            
            // From and To index WorldArray directly; To comes from the wrapping World.GetTile, and
            // a bumped movement has To reset to From.
            Tile oldTile = world.WorldArray[information.From.x, information.From.y];
            oldTile.RemoveCharacter(information.characterId);
            
            Tile newTile = world.WorldArray[information.To.x, information.To.y];
            newTile.AddCharacter(information.characterId);
        }
    }

    /// <summary>
    /// Repeats passes until one finds no conflict, because sending a mover back can create a new
    /// one. Example: A moves from (1,1) to (2,1), B from (3,1) to (2,1) and C from (0,1) to (1,1).
    /// The first pass bumps A and B and resets A to (1,1). The second pass finds C's target equal
    /// to A's and bumps both. The third pass finds nothing new.
    /// </summary>
    void ProcessMovement()
    {
        bool processedWithoutBump;
        int length = InformationMovementList.Count;
        do
        {
            processedWithoutBump = true;
            for (int i = 0; i < length; i++)
            {
                var informationMovement = InformationMovementList[i];
                
                Tile tile = world.GetTile(informationMovement.To);
                
                // The obstacle check runs even for movements already bumped; -1 is recorded as the
                // bumped id, and the reset below returns the mover to its From tile.
                if (tile.IsObstacleOccuped())
                {
                    processedWithoutBump = false;
                    informationMovement.DoBump(-1);
                    continue;
                }
                // Bumped or standing movements are not checked as movers, but they still count as
                // targets in the inner loop, so stepping onto a character that stays put bumps
                // both.
                if (informationMovement.isBumped || informationMovement.From == informationMovement.To)
                    continue;
                
                for (int e = 0; e < length; e++)
                {
                    if (i == e)
                        continue;

                    InformationMovement toCompareInformation = InformationMovementList[e];
                    // Each side records the other's id; a pair is matched from both sides, so
                    // DoBump can run twice for the same pair in one pass.
                    if (informationMovement.To == toCompareInformation.To)
                    {
                        processedWithoutBump = false;
                        informationMovement.DoBump(toCompareInformation.characterId);
                        toCompareInformation.DoBump(informationMovement.characterId);
                    }
                }
            }

            for (int i = 0; i < length; i++)
            {
                InformationMovement informationMovement = InformationMovementList[i];
                if (informationMovement.isBumped)
                {
                    informationMovement.To = informationMovement.From;
                }
            }
        } while (!processedWithoutBump);
    }

    /// <summary>
    /// Asks each character for its next step once per turn; the destination comes from
    /// World.GetTile with an orientation, which wraps around the map edges so To stays inside the
    /// grid.
    /// </summary>
    void PopulateMovementToProcess()
    {
        foreach (var charactersDictPair in world.CharacterDict)
        {
            InformationMovementList.Add(new InformationMovement(charactersDictPair.Key,
                charactersDictPair.Value.CurrentTilePosition,
                world.GetTile(charactersDictPair.Value.CurrentTilePosition, charactersDictPair.Value.GetNextMovement()).IndexPosition));
        }
    }

    void OnChoseSpies(EventArgs args)
    {
        // Receives the ids chosen by World.SelectSpyAndTarget.
        SpySelectedArgs spyArgs = args as SpySelectedArgs;
        spyId = spyArgs.SpyId;
        targetId = spyArgs.TargetId;
    }

    void OnShotEvent(EventArgs args)
    {
        // Once the round has ended, by a shot or the spy's bump, later shots are ignored.
        if (!started)
        {
            return;
        }
        started = false;
        ShotArgs shotArgs = args as ShotArgs;
        
        // Hitting the spy ends the round at once with END_ROUND true; hitting any other character
        // shows the copsFailed banner first and then ends the round with false.
        if (spyId == shotArgs.CharacterId)
        {
            EventManager.Fire(EventsID.COP_SUCESS, null);
            EventManager.Fire(EventsID.END_ROUND, new GameManager.RoundArgs(true));
        }
        else
        {
            EventManager.Fire(EventsID.COPS_FAIL, null);
            copsFailed.DOScale(1, scaleDuration).OnComplete(() =>
            {
                EventManager.Fire(EventsID.END_ROUND, new GameManager.RoundArgs(false));
                copsFailed.localScale = Vector2.zero;
            });
        }
    }
    /// <summary>
    /// Carries the id of the character under the cursor when the cop fires.
    /// </summary>
    public class ShotArgs : EventArgs
    {
        private int characterId;

        public ShotArgs(int characterId)
        {
            this.characterId = characterId;
        }

        public int CharacterId => characterId;
    }

    /// <summary>
    /// Built by World.SelectSpyAndTarget; the target is the character the spy must bump into to
    /// win.
    /// </summary>
    public class SpySelectedArgs : EventArgs
    {
        private int spyId;
        private int targetId;

        public SpySelectedArgs(int spyId, int targetId)
        {
            this.spyId = spyId;
            this.targetId = targetId;
        }

        public int SpyId => spyId;
        public int TargetId => targetId;
    }
}
