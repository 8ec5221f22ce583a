/*
 * Payload for SEND_NEW_PATTERN, carrying the Pattern that CharacterAI.AddNewPattern takes up.
 */
using UnityEngine;

public class SendPatternEvent : EventArgs
{
    public Pattern NewPattern { get; private set; }

    public SendPatternEvent(Pattern newPattern)
    {
        this.NewPattern = newPattern;
    }
}
