/*
 * Screen that lists the round's patterns so players can memorize them. On CHOSE_PATTERNS it
 * destroys the previous items and instantiates one PatternItem per Pattern under itemsContainer.
 * Show then activates the container and runs a countdown of time seconds that ends by firing
 * SHOW_EYES. Hide only deactivates the container, so the items stay until the next CHOSE_PATTERNS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PatternsScreen : MonoBehaviour
{
    [SerializeField] private GameObject container;
    [SerializeField] private int time;
    [SerializeField] private PatternItem patternItemPrefab;
    [SerializeField] private RectTransform itemsContainer;
    [SerializeField] private Text clock;

    private IList<PatternItem> patternItems;

    private void Awake()
    {
        this.patternItems = new List<PatternItem>();
        // Subscribed in Awake and removed in OnDestroy, so patterns can arrive before Show is
        // called.
        EventManager.Subscribe(EventsID.CHOSE_PATTERNS, Init);
    }

    private void OnDestroy()
    {
        EventManager.Unsubscribe(EventsID.CHOSE_PATTERNS, Init);
    }

    public void Hide()
    {
        this.container.SetActive(false);
    }

    public void Init(EventArgs args)
    {
        PatternsArgs patternsArgs = args as PatternsArgs;
        int n = this.patternItems.Count;
        // Destroy is deferred to the end of the frame, so old items stay visible this frame; Clear
        // still drops them from the list at once.
        for (int i = n - 1; i >= 0; i--)
        {
            GameObject.Destroy(this.patternItems[i].gameObject);
        }
        this.patternItems.Clear();

        IList<Pattern> patterns = patternsArgs.patterns;
        n = patterns.Count;
        for (int i = 0; i < n; i++)
        {
            PatternItem patternItem = Instantiate(this.patternItemPrefab, this.itemsContainer);
            patternItem.Init(patterns[i]);
            this.patternItems.Add(patternItem);
        }
    }

    public void Show()
    {
        this.container.SetActive(true);
        this.StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        // With time 5 the clock reads 5, 4, 3, 2, 1 and SHOW_EYES fires about five seconds after
        // Show; time 0 fires it at once.
        for(int i =0; i < this.time; i++)
        {
            this.clock.text = (this.time - i) + " seconds to memorize them.";
            yield return new WaitForSeconds(1);
        }
        EventManager.Fire(EventsID.SHOW_EYES, null);
    }

    /// <summary>
    /// Payload for CHOSE_PATTERNS; it holds the caller's list by reference.
    /// </summary>
    public class PatternsArgs : EventArgs
    {
        public IList<Pattern> patterns;

        public PatternsArgs(IList<Pattern> patterns)
        {
            this.patterns = patterns;
        }
    }
}
