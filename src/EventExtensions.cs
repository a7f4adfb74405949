/*
 * Applies one call state to every persistent listener of a UnityEvent, from the last index down.
 */
using UnityEngine.Events;

public static class EventExtensions
{
    public static void SetPersistentListenersState(this UnityEventBase eb, UnityEventCallState state)
    {
        for (var i = eb.GetPersistentEventCount(); i-->0;)
        {
            eb.SetPersistentListenerState(i, state);
        }
    }
}
