/*
 * Screen that shows the spy's sprite and its target's sprite so they can be memorized.
 * CHOSE_SPIES_CHARACTERS delivers a SpiesArgs that sets both images. Show fires SWITCH_MENU,
 * activates the container and counts down time seconds before firing SHOW_READY. Hide only
 * deactivates the container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpyScreen : MonoBehaviour
{
    [SerializeField] private GameObject container;
    [SerializeField] private Image spy;
    [SerializeField] private Image target;
    [SerializeField] private int time;
    [SerializeField] private Text clock;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the sprites can be set before Show is
        // called.
        EventManager.Subscribe(EventsID.CHOSE_SPIES_CHARACTERS, Init);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.CHOSE_SPIES_CHARACTERS, Init);
    }

    public void Show()
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        this.container.SetActive(true);
        this.StartCoroutine(CountDown());
    }

    public void Hide()
    {
        this.container.SetActive(false);
    }

    IEnumerator CountDown()
    {
        for (int i = 0; i < this.time; i++)
        {
            // With time 4 the clock reads 4 down to 1, and SHOW_READY fires about four seconds
            // after Show; time 0 fires it at once.
            this.clock.text = (this.time - i) + " seconds to memorize them.";
            yield return new WaitForSeconds(1);
        }
        EventManager.Fire(EventsID.SHOW_READY, null);
    }

    public void Init(EventArgs args)
    {
        SpiesArgs spiesArgs = args as SpiesArgs;
        this.spy.sprite = spiesArgs.spy;
        this.target.sprite = spiesArgs.target;
    }

    /// <summary>
    /// Payload for CHOSE_SPIES_CHARACTERS; it holds sprites, not Character assets.
    /// </summary>
    public class SpiesArgs : EventArgs
    {
        public Sprite spy;
        public Sprite target;

        public SpiesArgs(Sprite spy, Sprite target)
        {
            this.spy = spy;
            this.target = target;
        }
    }
}
