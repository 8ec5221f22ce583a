/*
 * Drives the round's HUD screens in order from events: patterns, then close-eyes, then the spy
 * screen, then ready, while also showing the current round number. Each fire handler is added only
 * while its screen is up and removed when the flow moves on, so fire presses at other points in
 * the round never reach it. The player checks read SpyPlayer and CopPlayer from the GameManager
 * singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundHUDMediator : MonoBehaviour
{
    public class RoundCountArgs : EventArgs
    {
        public int round;
        public RoundCountArgs(int round)
        {
            this.round = round;
        }
    }

    [SerializeField]
    private PatternsScreen patternScreen;
    [SerializeField]
    private CloseEyesScreen closeEyesScreen;
    [SerializeField]
    private SpyScreen spyScreen;
    [SerializeField]
    private ReadyScreen readyScreen;
    [SerializeField]
    private Text roundCOunter;

    /// <summary>
    /// Awake runs before sceneLoaded callbacks, so subscribing here lets the UPDATE_ROUND that
    /// GameManager raises from its sceneLoaded handler reach this HUD in a freshly loaded round
    /// scene.
    /// </summary>
    private void Awake()
    {
        patternScreen.Hide();
        closeEyesScreen.gameObject.SetActive(false);
        spyScreen.Hide();
        readyScreen.gameObject.SetActive(false);
        EventManager.Subscribe(EventsID.SHOW_PATTERNS, ShowPatternsScreen);
        EventManager.Subscribe(EventsID.SHOW_EYES, ShowCloseEyesScreen);
        EventManager.Subscribe(EventsID.SHOW_SPY, ShowSpyScreen);
        EventManager.Subscribe(EventsID.SHOW_READY, ShowReadyScreen);
        EventManager.Subscribe(EventsID.UPDATE_ROUND, CountRound);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.SHOW_PATTERNS, ShowPatternsScreen);
        EventManager.Unsubscribe(EventsID.SHOW_EYES, ShowCloseEyesScreen);
        EventManager.Unsubscribe(EventsID.SHOW_SPY, ShowSpyScreen);
        EventManager.Unsubscribe(EventsID.SHOW_READY, ShowReadyScreen);
        EventManager.Unsubscribe(EventsID.UPDATE_ROUND, CountRound);
    }

    private void CountRound(EventArgs args)
    {
        RoundCountArgs roundCountArgs = args as RoundCountArgs;
        // Only the round number comes from the event, and the total after the slash is fixed text,
        // so round 2 displays "Round: 2/3".
        roundCOunter.text = "Round: " + roundCountArgs.round + "/3";
    }

    private void ShowPatternsScreen(EventArgs args)
    {
        patternScreen.Show();
    }

    private void ShowCloseEyesScreen(EventArgs args)
    {
        // While the close-eyes screen is up, only the spy's fire press moves things on:
        // FireShowSpy raises SHOW_SPY, and ShowSpyScreen then removes that handler.
        EventManager.Subscribe(EventsID.FIRE, FireShowSpy);
        patternScreen.Hide();
        closeEyesScreen.gameObject.SetActive(true);
    }

    private void ShowSpyScreen(EventArgs args)
    {
        EventManager.Unsubscribe(EventsID.FIRE, FireShowSpy);
        closeEyesScreen.gameObject.SetActive(false);
        spyScreen.Show();
    }

    private void ShowReadyScreen(EventArgs args)
    {
        EventManager.Subscribe(EventsID.FIRE, FireReadyToPlay);
        spyScreen.Hide();
        readyScreen.gameObject.SetActive(true);
    }

    private void FireReadyToPlay(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == GameManager.Instance.SpyPlayer)
        {
            readyScreen.OnSpyReady();
        }

        if (playerInputArgs.Player == GameManager.Instance.CopPlayer)
        {
            readyScreen.OnCopsReady();
        }

        // Each player's press is recorded separately, and the handler removes itself once the
        // ready screen reports that both players are ready.
        if (readyScreen.IsEverybodyReady)
        {
            EventManager.Unsubscribe(EventsID.FIRE, FireReadyToPlay);
        }
    }

    private void FireShowSpy(EventArgs e)
    {
        PlayerInputArg playerInputArgs = e as PlayerInputArg;

        if (playerInputArgs.Player == GameManager.Instance.SpyPlayer)
        {
            EventManager.Fire(EventsID.SHOW_SPY, null);
        }
    }
}
