/*
 * Drives one character on a grid. Each step comes either from a Pattern of orientations fetched
 * over EventManager or from the last direction its controlling player pressed. Init must run
 * first: it places the object on its tile and releases any player control. Each Move call reads
 * the next orientation, then plays an idle spin, a bump punch or a tween to the target tile, and
 * then advances the pattern index or clears the player's input. Player input arrives through
 * EventManager subscriptions that are filtered by the player on each event's argument, and
 * OnDestroy removes them.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterAI : MonoBehaviour
{
    /// <summary>
    /// Set at the end of each Move to the InformationMovement it was given; Init resets it to null.
    /// </summary>
    public InformationMovement LastInformationMovement { get; private set; }
    public Vector2Int CurrentTilePosition { get; private set; }

    /// <summary>
    /// A null pattern, or an index past its last step, makes the next GetNextMovement request a new
    /// pattern.
    /// </summary>
    private Pattern currentPattern;
    private int patternIndex;
    private int id;
    private Character scriptableCharacter;
    private Player playerSelected;
    /// <summary>
    /// Last direction pressed by the controlling player; PassToNextPatternStep resets it to Stay
    /// after each move.
    /// </summary>
    private Orientation lastUserOrientation;

    /// <summary>
    /// Hop height in world units and rise/fall time in seconds for PlayMove; timeMovementAnimation
    /// is the full length of the move, bump and idle animations, and short slides use 0.6 of it.
    /// </summary>
    private float heightInAir = 1.5f;
    private float timeToPutInAir = .25f;
    private float timeMovementAnimation = 1.5f;


    public int Id { get => id; }
    public Character ScriptableCharacter => scriptableCharacter;

    public void Init(Vector2Int currentTilePosition, int id, Character scriptableCharacter)
    {
        this.currentPattern = null;
        this.patternIndex = 0;
        this.id = id;
        this.scriptableCharacter = scriptableCharacter;
        // Drops any player control and its subscriptions left from a previous use of this object.
        this.PlayerControl(Player.None);
        this.LastInformationMovement = null;
        this.CurrentTilePosition = currentTilePosition;
        // Tile (x, y) maps to world (x, 0, y), so grid y runs along world z.
        this.transform.position = new Vector3(currentTilePosition.x, 0, currentTilePosition.y);
    }

    public void PlayerControl(Player player = Player.None)
    {
        // Subscribes or unsubscribes only when the player changes, so repeated calls with the same
        // player add no duplicate listeners.
        if (playerSelected != player)
        {
            playerSelected = player;
            if (playerSelected != Player.None)
            {
                EventManager.Subscribe(EventsID.GO_UP, SetOrienationUp);
                EventManager.Subscribe(EventsID.GO_DOWN, SetOrienationDown);
                EventManager.Subscribe(EventsID.GO_LEFT, SetOrienationLeft);
                EventManager.Subscribe(EventsID.GO_RIGHT, SetOrienationRight);
                EventManager.Subscribe(EventsID.CANCEL, SetOrienationStay);
            }
            else
            {
                EventManager.Unsubscribe(EventsID.GO_UP, SetOrienationUp);
                EventManager.Unsubscribe(EventsID.GO_DOWN, SetOrienationDown);
                EventManager.Unsubscribe(EventsID.GO_LEFT, SetOrienationLeft);
                EventManager.Unsubscribe(EventsID.GO_RIGHT, SetOrienationRight);
                EventManager.Unsubscribe(EventsID.CANCEL, SetOrienationStay);
            }
        }
    }

    private void OnDestroy()
    {
        this.PlayerControl(Player.None);
    }

    private void SetOrienationUp(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        // The GO_* and CANCEL events reach every subscribed character; this check keeps only input
        // from the player that controls this one.
        if (playerInputArgs.Player == playerSelected)
            lastUserOrientation = Orientation.Up;
    }
    private void SetOrienationDown(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == playerSelected)
            lastUserOrientation = Orientation.Down;
    }
    private void SetOrienationLeft(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == playerSelected)
            lastUserOrientation = Orientation.Left;
    }
    private void SetOrienationRight(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == playerSelected)
            lastUserOrientation = Orientation.Right;
    }
    private void SetOrienationStay(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == playerSelected)
            lastUserOrientation = Orientation.Stay;
    }

    public Orientation GetNextMovement()
    {
        if (playerSelected == Player.None)
        {
            if (currentPattern == null || patternIndex >= currentPattern.Steps.Count)
            {
                // Subscribing before firing lets a synchronous SEND_NEW_PATTERN reply reach
                // AddNewPattern, which sets the pattern and resets the index to 0 before the step
                // below is read.
                EventManager.Subscribe(EventsID.SEND_NEW_PATTERN, AddNewPattern);
                EventManager.Fire(EventsID.ASK_NEW_PATTERN, null);
            }
            return currentPattern.Steps[patternIndex];
        }
        else
        {
            return lastUserOrientation;
        }
    }

    public bool Move(InformationMovement currentInformation)
    {
        Orientation nextMovement = GetNextMovement();
        bool isATileMove = false;

        // Stay is tested first, so a Stay step whose target equals the current tile idles instead
        // of bumping.
        if (nextMovement == Orientation.Stay)
        {
            Idle();
        }
        else if (this.CurrentTilePosition == currentInformation.To)
        {
            Bump(currentInformation.To);
        }
        else
        {
            MoveToNewTile(currentInformation.To);
            isATileMove = true;
        }

        // Runs on every branch, so a blocked or idle step still uses up its pattern step.
        PassToNextPatternStep();
        this.LastInformationMovement = currentInformation;
        return isATileMove;
    }

    // In this methods, calls animation function before updating values
    private void Idle()
    {
        // animation to play
        PlayIdle();
    }

    private void Bump(Vector2Int to)
    {
        // animate bump
        PlayBump(to);
    }

    private void MoveToNewTile(Vector2Int to)
    {
        // animate tile change
        PlayMove(to);
        this.CurrentTilePosition = to;


    }

    // Animation functions
    private void PlayIdle()
    {
        // Adds a full 360-degree turn about local Y over 1.5 seconds.
        this.transform.DORotate(Vector3.up * 360, timeMovementAnimation, RotateMode.LocalAxisAdd);
    }
    private void PlayBump(Vector2Int to)
    {
        // Reads the orientation again; the index has not advanced yet, so this is the same step
        // Move saw.
        Orientation nextMovement = GetNextMovement();
        Vector2 displacementDir = Vector2.zero;
        switch (nextMovement)
        {
            case Orientation.Stay:
                break;
            case Orientation.Up:
                displacementDir = Vector2.up / 2;
                break;
            case Orientation.Down:
                displacementDir = Vector2.down / 2;
                break;
            case Orientation.Right:
                displacementDir = Vector2.right / 2;
                break;
            case Orientation.Left:
                displacementDir = Vector2.left / 2;
                break;
            default:
                break;
        }

        // Punches half a tile along x or z with vibrato 1 and elasticity 0, then returns to the
        // start position.
        this.transform.DOPunchPosition(new Vector3(displacementDir.x, 0, displacementDir.y), timeMovementAnimation, 1, 0);
    }

    private void PlayMove(Vector2Int to)
    {
        // CurrentTilePosition still holds the old tile here. A jump of more than one tile on
        // either axis, e.g. (0,0) to (3,0), hops: rise 0.25 s, travel 1.0 s (1.5 - 2*0.25), land
        // 0.25 s.
        if(Mathf.Abs(this.CurrentTilePosition.x-to.x) > 1 || Mathf.Abs(this.CurrentTilePosition.y - to.y) > 1)
        {
            DOTween.Sequence().Append(this.transform.DOMoveY(heightInAir, timeToPutInAir))
                .Append(this.transform.DOMove(new Vector3(to.x, heightInAir, to.y), timeMovementAnimation - 2 * timeToPutInAir))
                .Append(this.transform.DOMoveY(0, timeToPutInAir));
        }
        else
        {
            // A one-tile step slides along the ground in 0.9 seconds (1.5 * 0.6).
            this.transform.DOMove(new Vector3(to.x, 0, to.y), timeMovementAnimation*.6f);
        }
    }

    private void PassToNextPatternStep()
    {
        // A player-controlled character goes back to Stay, so it waits next turn unless a new
        // direction is pressed.
        if (playerSelected == Player.None)
            patternIndex++;
        else
            lastUserOrientation = Orientation.Stay;
    }

    private void AddNewPattern(EventArgs e)
    {
        // Unsubscribes at once, so later SEND_NEW_PATTERN events sent for other characters'
        // requests don't replace this pattern.
        EventManager.Unsubscribe(EventsID.SEND_NEW_PATTERN, AddNewPattern);
        currentPattern = (e as SendPatternEvent).NewPattern;
        patternIndex = 0;
    }
}
