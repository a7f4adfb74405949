using UnityEngine;

public class Disabler : MonoBehaviour 
{
    // Use this for initialization
    void Awake () 
    {
        // Awake runs only on first activation. The object starts hidden, and later activations
        // keep it active.
        gameObject.SetActive(false);
    }
}
