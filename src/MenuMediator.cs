/*
 * Runs the main menu's three-entry list for player one. Up and down move a highlighted index with
 * wraparound, and fire triggers the highlighted entry: it loads the lobby, loads the credits, or
 * quits the application. UpdateVisual switches each entry between its off and on sprite so that
 * only the highlighted entry shows as on. The public OnClick methods do the same actions when
 * called directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuMediator : MonoBehaviour
{
    [SerializeField]
    private RectTransform selection;
    [SerializeField]
    private VerticalLayoutGroup verticalLayout;
    [SerializeField]
    private GameObject PlayButton;
    [SerializeField]
    private GameObject CreditButton;
    [SerializeField]
    private GameObject QuitButton;
    [SerializeField]
    private Image play;
    [SerializeField]
    private Image credits;
    [SerializeField]
    private Image quit;
    [SerializeField]
    private Sprite playOff;
    [SerializeField]
    private Sprite creditsOff;
    [SerializeField]
    private Sprite quitOff;
    [SerializeField]
    private Sprite playOn;
    [SerializeField]
    private Sprite creditsOn;
    [SerializeField]
    private Sprite quitOn;

    /// <summary>
    /// Starts at 0, so Play is highlighted when the menu opens. The values 0, 1 and 2 map to play,
    /// credits and quit.
    /// </summary>
    private int index;

    /// <summary>
    /// This must match the number of cases in Fire and UpdateVisual so that the wraparound lands on
    /// real entries.
    /// </summary>
    private int nbButton = 3;

    void Start ()
    {
        UpdateVisual();
        EventManager.Subscribe(EventsID.GO_UP, GoUp);
        EventManager.Subscribe(EventsID.GO_DOWN, GoDown);
        EventManager.Subscribe(EventsID.FIRE, Fire);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.GO_UP, GoUp);
        EventManager.Unsubscribe(EventsID.GO_DOWN, GoDown);
        EventManager.Unsubscribe(EventsID.FIRE, Fire);
    }

    private void Fire(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1)
        {
            switch (index)
            {
                case 0:
                    OnClickPlay();
                    break;
                case 1:
                    OnClickCredits();
                    break;
                case 2:
                    OnClickQuit();
                    break;
                default:
                    break;
            }
        }
    }

    private void GoUp(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == Player.Player1)
        {
            // Moving up from the top wraps to the bottom: index 0 becomes -1 and is reset to 2.
            if (--index < 0)
            {
                index = nbButton - 1;
            }
            UpdateVisual();
        }
    }

    private void GoDown(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;
        if (playerInputArgs.Player == Player.Player1)
        {
            // Moving down from the bottom wraps to the top: index 2 becomes 3 and is reset to 0.
            if (++index >= nbButton)
            {
                index = 0;
            }
            UpdateVisual();

        }
    }

    public void OnClickPlay()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        SceneManager.LoadScene(ScenesID.LOBBY);
    }

    public void OnClickCredits()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        SceneManager.LoadScene(ScenesID.CREDITS);
    }

    public void OnClickQuit()
    {
        Application.Quit();
    }

    private void UpdateVisual()
    {
        // All sprites are reset to off first, which clears the previous highlight before the
        // current one is set.
        play.sprite = playOff;
        credits.sprite = creditsOff;
        quit.sprite = quitOff;
        switch (index)
        {
            case 0:
                play.sprite = playOn;
                break;
            case 1:
                credits.sprite = creditsOn;
                break;
            case 2:
                quit.sprite = quitOn;
                break;
            default:
                break;
        }
    }
}
