/*
 * Returns from the credits scene to the main menu when player one presses either fire or cancel on
 * the shared event bus, or when OnClickMainMenu is called directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsMediator : MonoBehaviour {
    void Start ()
    {
        EventManager.Subscribe(EventsID.FIRE, Fire);
        EventManager.Subscribe(EventsID.CANCEL, Cancel);
    }
    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.FIRE, Fire);
        EventManager.Unsubscribe(EventsID.CANCEL, Cancel);
    }

    /// <summary>
    /// Input from any player other than Player1 is ignored here, and Cancel below behaves the same
    /// way.
    /// </summary>
    private void Fire(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1)
        {
            OnClickMainMenu();
        }
    }

    private void Cancel(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == Player.Player1)
        {
            OnClickMainMenu();
        }
    }
    public void OnClickMainMenu()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        SceneManager.LoadScene(ScenesID.MENU);
    }
}
