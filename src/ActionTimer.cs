/*
 * Invokes OnStart at once and OnEnd after Delay seconds; calling Do again cancels the pending
 * wait, so only the latest call's OnEnd fires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ActionTimer : MonoBehaviour
{
    public string Name;
    public float Delay;
    public UnityEvent OnStart = new UnityEvent();
    public UnityEvent OnEnd = new UnityEvent();

    public void Do()
    {
        StopAllCoroutines();
        StartCoroutine(DelayedAction(Delay));
    }

    private IEnumerator DelayedAction(float delay)
    {
        OnStart.Invoke();
        yield return new WaitForSeconds(delay);
        OnEnd.Invoke();
    }
}
