using UnityEngine;

public class ZeroPositionAtStart : MonoBehaviour 
{
	// Use this for initialization
	void Awake ()
    {
	    // Sets the world position in Awake, so it is in place before any Start reads it.
	    transform.position = Vector3.zero;
	}
}
