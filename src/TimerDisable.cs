/*
 * On each enable, optionally activates _target, then starts the DelayedAction coroutine on _time;
 * its callback deactivates _target while this component's own GameObject stays active.
 */
using UnityEngine;

public class TimerDisable : MonoBehaviour 
{
    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private bool _enableOnStart;

    [SerializeField]
    private float _time = 1f;

    void OnEnable()
    {
        if (_enableOnStart)
            _target.SetActive(true);

        StartCoroutine(_time.DelayedAction(() =>
            {
                _target.SetActive(false);
            }));
    }
}
