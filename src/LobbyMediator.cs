/*
 * Lets player one choose which side they play, then starts the match. Left and right cycle between
 * two options, spy or cop. Fire locks the choice and shows both players' icons on their roles, and
 * a second fire raises GAME_START with those roles and the inspector's round count. Cancel unlocks
 * the choice, or returns to the menu when nothing is locked. UpdateVisual redraws the screen from
 * index and isSelected after every change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LobbyMediator : MonoBehaviour
{
    private const int nbButton = 2;

    [SerializeField]
    private GameObject spyOverlay;

    [SerializeField]
    private GameObject copOverlay;

    [SerializeField]
    private Image playerSpyIcon;
    [SerializeField]
    private Image playerCopsIcon;

    [SerializeField]
    private GameManager gameManager;

    [SerializeField]
    private Sprite player1;
    [SerializeField]
    private Sprite player2;

    [SerializeField]
    private int roundCount;

    [SerializeField]
    private Text label;

    /// <summary>
    /// 0 means player one is the spy and 1 means player one is the cop. Wrapping keeps it in the
    /// range 0 to nbButton - 1.
    /// </summary>
    private int index;

    /// <summary>
    /// True while the role is locked. Navigation is ignored in this state, and fire starts the
    /// game.
    /// </summary>
    private bool isSelected;

    void Start ()
    {
        index = 0;
        UpdateVisual();
        EventManager.Subscribe(EventsID.GO_RIGHT, GoRight);
        EventManager.Subscribe(EventsID.GO_LEFT, GoLeft);
        EventManager.Subscribe(EventsID.FIRE, Fire);
        EventManager.Subscribe(EventsID.CANCEL, Cancel);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.GO_RIGHT, GoRight);
        EventManager.Unsubscribe(EventsID.GO_LEFT, GoLeft);
        EventManager.Unsubscribe(EventsID.FIRE, Fire);
        EventManager.Unsubscribe(EventsID.CANCEL, Cancel);
    }

    private void Fire(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1)
        {
            if (isSelected == false)
            {
                isSelected = true;
                UpdateVisual();
            }
            else
            {
                OnClickStart();
            }
        }
    }

    private void Cancel(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1)
        {
            if (isSelected == true)
            {
                isSelected = false;
                UpdateVisual();
            }
            else
            {
                OnQuitLobby();
            }
        }
    }

    private void GoRight(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1 && isSelected == false)
        {
            // Wraps past the last option: with nbButton 2, index 1 goes to 2 and resets to 0.
            if (++index >= nbButton)
            {
                index = 0;
            }
            UpdateVisual();
        }
    }

    private void GoLeft(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1 && isSelected == false)
        {
            // Wraps before the first option: index 0 goes to -1 and becomes 1.
            if (--index < 0)
            {
                index = nbButton - 1;
            }
            UpdateVisual();
        }
    }

    private void UpdateVisual()
    {
        // Everything is hidden first, so only the elements for the current index and lock state
        // end up visible.
        spyOverlay.SetActive(false);
        copOverlay.SetActive(false);
        playerSpyIcon.gameObject.SetActive(false);
        playerCopsIcon.gameObject.SetActive(false);
        switch (index)
        {
            case 0:
                // Locking in also raises the menu-switch event, and it puts player1's sprite on
                // the spy icon and player2's sprite on the cops icon.
                if (isSelected)
                {
                    EventManager.Fire(EventsID.SWITCH_MENU, null);
                    playerSpyIcon.gameObject.SetActive(true);
                    playerCopsIcon.gameObject.SetActive(true);
                    playerSpyIcon.sprite = player1;
                    playerCopsIcon.sprite = player2;
                    label.text = "Press X to continue.";
                }
                else
                {
                    spyOverlay.SetActive(true);
                }
                break;
            case 1:
                if (isSelected)
                {
                    EventManager.Fire(EventsID.SWITCH_MENU, null);
                    playerSpyIcon.gameObject.SetActive(true);
                    playerCopsIcon.gameObject.SetActive(true);
                    // Mirror of case 0: player one's sprite goes on the cops icon.
                    playerSpyIcon.sprite = player2;
                    playerCopsIcon.sprite = player1;
                    label.text = "Press X to continue.";
                }
                else
                {
                    copOverlay.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    public void OnClickStart()
    {
        // Same mapping as UpdateVisual: index 0 makes Player1 the spy and Player2 the cop, and
        // index 1 swaps them.
        var spyPlayer = index == 0 ? Player.Player1 : Player.Player2;
        var copPlayer = index == 0 ? Player.Player2 : Player.Player1;

        EventManager.Fire(EventsID.SWITCH_MENU, null);
        EventManager.Fire(EventsID.GAME_START, new GameManager.GameStartArgs(roundCount, spyPlayer, copPlayer));
    }

    public void OnQuitLobby()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        SceneManager.LoadScene(ScenesID.MENU);
    }
}
