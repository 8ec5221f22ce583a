/*
 * Runs a match as a series of rounds. The lobby's GAME_START event stores the round count and the
 * spy and cop players, and each END_ROUND event then either reloads the round scene or moves on to
 * the result scene. A scene load finishes after the call returns, so the sceneLoaded hook sends
 * state to the listeners in the new scene: the round number for a round scene, or the winner for
 * the result scene. Other components read SpyPlayer and CopPlayer during a round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
    public class GameStartArgs : EventArgs
    {
        public int roundCount;
        public Player spyPlayer;
        public Player copPlayer;

        public GameStartArgs(int roundCount, Player spyPlayer, Player copPlayer)
        {
            this.roundCount = roundCount;
            this.spyPlayer = spyPlayer;
            this.copPlayer = copPlayer;
        }
    }

    public class RoundArgs : EventArgs
    {
        public bool isCopsWin;

        public RoundArgs(bool isCopsWin)
        {
            this.isCopsWin = isCopsWin;
        }
    }


    private int roundNumber;
    private int roundCount;
    /// <summary>
    /// NextRound sets this before the result scene loads, and the sceneLoaded handler reads it once
    /// that scene has loaded.
    /// </summary>
    private bool spyWin;

    public Player SpyPlayer { get; private set; }
    public Player CopPlayer { get; private set; }

    void Start ()
    {
        EventManager.Subscribe(EventsID.GAME_START, GameStart);
        EventManager.Subscribe(EventsID.END_ROUND, NextRound);
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }
    
    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.GAME_START, GameStart);
        EventManager.Unsubscribe(EventsID.END_ROUND, NextRound);
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    private void GameStart(EventArgs args)
    {
        GameStartArgs gameStartArgs = args as GameStartArgs;

        roundCount = gameStartArgs.roundCount;
        roundNumber = 1;
        EventManager.Fire(EventsID.UPDATE_ROUND, new RoundHUDMediator.RoundCountArgs(roundNumber));
        SpyPlayer = gameStartArgs.spyPlayer;
        CopPlayer = gameStartArgs.copPlayer;

        SceneManager.LoadScene(ScenesID.ROUND);
    }

    private void NextRound(EventArgs args)
    {
        RoundArgs roundArgs = args as RoundArgs;

        // A cops win ends the match at once. Otherwise the round counter advances, and the spy
        // wins only when it passes roundCount. For example, with roundCount 3 the spy survives
        // rounds 1, 2 and 3, and the fourth increment gives 4 > 3.
        if (roundArgs.isCopsWin)
        {
            spyWin = false;
        }
        else if (++roundNumber > roundCount)
        {
            spyWin = true;
        }
        else
        {
            SceneManager.LoadScene(ScenesID.ROUND);
            return;
        }

        SceneManager.LoadScene(ScenesID.RESULT);
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == ScenesID.RESULT)
        {
            if (spyWin)
            {
                EventManager.Fire(EventsID.SPY_SUCESS, null);
            }
            EventManager.Fire(EventsID.DISPLAY_RESULT, new ResultMediator.ResultArgs(spyWin, gameObject));
        }
        else if (scene.name == ScenesID.ROUND)
        {
            EventManager.Fire(EventsID.UPDATE_ROUND, new RoundHUDMediator.RoundCountArgs(roundNumber));
        }
    }
}
