/*
 * On each enable, starts the DelayedAction coroutine on _time; its callback disables this
 * component and deactivates its GameObject.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour 
{
    [SerializeField]
    private float _time = 1f;

    void OnEnable()
    {
        StartCoroutine(_time.DelayedAction(() =>
            {
                enabled = false;
                gameObject.SetActive(false);
            }));
    }

}
