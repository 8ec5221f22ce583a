/*
 * Waits for both sides to confirm they are ready, then counts down and starts the round.
 * OnSpyReady and OnCopsReady each light their side's portrait and band. Whichever is called second
 * sets IsEverybodyReady and starts a countdown of timer seconds. When it ends, the screen's own
 * GameObject is deactivated and START_ROUND is fired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadyScreen : MonoBehaviour
{
    [SerializeField] private Image spy;
    [SerializeField] private Image cop;
    [SerializeField] private Image spyBand;
    [SerializeField] private Image copBand;
    [SerializeField] private Sprite readyBand;
    [SerializeField] private Text spyText;
    [SerializeField] private Text copText;
    [SerializeField] private float timer;


    /// <summary>
    /// IsEverybodyReady is reset in Start; spyReady and copsReady start as false and are only ever
    /// set to true here.
    /// </summary>
    public bool IsEverybodyReady { get; private set; }
    private bool spyReady;
    private bool copsReady;


    private void Start()
    {
        this.IsEverybodyReady = false;
    }

    public void OnSpyReady()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        spyReady = true;

        // Opaque white shows the portrait in its own sprite colours.
        spy.color = new Color(1, 1, 1, 1.0f);
        spyBand.sprite = readyBand;
        this.spyText.text = "Waiting for cops to be ready.";
        // Only a call that finds the other side already ready starts the countdown.
        if (copsReady)
        {
            this.IsEverybodyReady = true;
            this.StartCoroutine(CountDown());
        }
    }

    public void OnCopsReady()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        copsReady = true;

        cop.color = new Color(1, 1, 1, 1.0f);
        copBand.sprite = readyBand;
        this.copText.text = "Waiting for spy to be ready.";
        if (spyReady)
        {
            this.IsEverybodyReady = true;
            this.StartCoroutine(CountDown());
        }
    }

    IEnumerator CountDown()
    {
        // timer is a float, so i counts whole seconds while below it: 3.5 gives four ticks showing
        // 3.5, 2.5, 1.5 and 0.5.
        for (int i =0; i < this.timer; i++)
        {
            this.spyText.text = (this.timer - i) + " seconds before the round start.";
            this.copText.text = (this.timer - i) + " seconds before the round start.";
            yield return new WaitForSeconds(1);
        }

        StartRound();
    }

    private void StartRound()
    {
        this.gameObject.SetActive(false);
        EventManager.Fire(EventsID.START_ROUND, null);
    }
}
