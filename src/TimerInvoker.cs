/*
 * Starts an Extensions.DelayedAction coroutine built from Timeout that invokes OnTimeout, but only
 * while active in the hierarchy. PlayStopAll first stops all this component's coroutines,
 * cancelling pending calls.
 */
using UnityEngine;
using UnityEngine.Events;

public class TimerInvoker : MonoBehaviour
{
    public UnityEvent OnTimeout = new UnityEvent();
    public float Timeout;

    public void Play()
    {
        if (!gameObject.activeInHierarchy)
            return;
        
        StartCoroutine(Extensions.DelayedAction(Timeout, delegate
        {
            OnTimeout.Invoke();
        }));
    }

    public void PlayStopAll()
    {
        StopAllCoroutines();
        Play();
    }
}
