/*
 * Starts the DelayedAction coroutine on _time at Start; its callback destroys this GameObject.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour 
{
    [SerializeField]
    private float _time = 1f;

    void Start()
    {
        StartCoroutine(_time.DelayedAction(() => Destroy(gameObject)));
    }
}
