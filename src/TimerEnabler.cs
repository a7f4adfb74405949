/*
 * Hides all items on enable, then shows them one at a time in real time, unaffected by time scale.
 * With three items and a 0.3 s delay they appear at 0, 0.3 and 0.6 s.
 */
using System.Collections;
using UnityEngine;

public class TimerEnabler : MonoBehaviour
{
    public float PerItemDelay = 0.3f;
    public GameObject[] Items = new GameObject[0];

    public void OnEnable()
    {
        foreach (var go in Items)
        {
            go.SetActive(false);
        }

        StartCoroutine(Timer());
    }

    private IEnumerator Timer()
    {
        foreach (var g in Items)
        {
            g.SetActive(true);
            yield return new WaitForSecondsRealtime(PerItemDelay);
        }
    }
}
