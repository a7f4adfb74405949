using UnityEngine;

public class CanvasGroupAlphaAtStart : MonoBehaviour
{
	[SerializeField]
	private CanvasGroup _Group;

	// Use this for initialization
	void Start ()
	{
		// Starts hidden; some other code must raise alpha to show the group.
		_Group.alpha = 0;
		
	}
	
}
