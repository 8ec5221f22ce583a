/*
 * UnityEvent taking one EventArgs; EventManager keeps one per event id.
 */
using UnityEngine.Events;

public class CustomEvent : UnityEvent<EventArgs>
{
}
