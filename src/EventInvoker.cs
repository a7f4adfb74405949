/*
 * Exposes a parameterless method that fires a UnityEvent set up in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventInvoker : MonoBehaviour
{
    public UnityEvent Event = new UnityEvent();

    public void Invoke()
    {
        Event.Invoke();
    }
}
