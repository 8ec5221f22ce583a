/*
 * Plays the game's audio. A background clip loops on its own AudioSource from startup, and
 * one-shot effects play on a second source in response to events for menu switches, clicks, spy
 * and cop success, and cops failing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioSource loopsource;
  
    [SerializeField]
    private AudioClip copsFail;
    [SerializeField]
    private AudioClip switchMenu;
    [SerializeField]
    private AudioClip spySuccess;
    [SerializeField]
    private AudioClip copSuccess;
    [SerializeField]
    private AudioClip click;
    [SerializeField]
    private AudioClip loop;

    private void Start()
    {
        // Keeping the loop on its own source lets the PlayOneShot effects on the other source play
        // over it without stopping the music.
        loopsource.loop = true;
        loopsource.clip = loop;
        loopsource.Play();
        EventManager.Subscribe(EventsID.COPS_FAIL, PlayCopsFail);
        EventManager.Subscribe(EventsID.SWITCH_MENU, SwitchMenu);
        EventManager.Subscribe(EventsID.SPY_SUCESS, SpySuccess);
        EventManager.Subscribe(EventsID.COP_SUCESS, CopSuccess);
        EventManager.Subscribe(EventsID.CLICK, Click);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.COPS_FAIL, PlayCopsFail);
        EventManager.Unsubscribe(EventsID.SWITCH_MENU, SwitchMenu);
        EventManager.Unsubscribe(EventsID.SPY_SUCESS, SpySuccess);
        EventManager.Unsubscribe(EventsID.COP_SUCESS, CopSuccess);
        EventManager.Unsubscribe(EventsID.CLICK, Click);
    }

    /// <summary>
    /// Each handler ignores its event arguments, and PlayOneShot lets several effects overlap on
    /// the same source.
    /// </summary>
    private void PlayCopsFail(EventArgs args)
    {
        source.PlayOneShot(copsFail);
    }

    private void SwitchMenu(EventArgs args)
    {
        source.PlayOneShot(switchMenu);
    }

    private void SpySuccess(EventArgs args)
    {
        source.PlayOneShot(spySuccess);
    }

    private void CopSuccess(EventArgs args)
    {
        source.PlayOneShot(copSuccess);
    }

    private void Click(EventArgs args)
    {
        source.PlayOneShot(click);
    }
}
