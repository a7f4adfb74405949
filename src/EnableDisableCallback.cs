/*
 * Raises the Enable and Disable UnityEvents whenever this component is enabled or disabled, so
 * inspector wiring can react to activation.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnableDisableCallback : MonoBehaviour
{
    public UnityEvent Enable = new UnityEvent();
    public UnityEvent Disable = new UnityEvent();

    private void OnEnable()
    {
        Enable.Invoke();
    }

    private void OnDisable()
    {
        Disable.Invoke();
    }
}
