/*
 * Setting InOut starts a coroutine that animates each GridElement under this transform, inactive
 * ones included, in or out one at a time. Root is activated before an in pass and deactivated
 * after an out pass.
 */
using System.Collections;
using UnityEngine;

public class EnablerDisabler : MonoBehaviour
{
	public GameObject Root;

	[SerializeField]
	private float _timeOverall = 0.3f;

	public bool InOut
	{
		set { StartCoroutine(Run(transform, value)); }
	}

	private IEnumerator Run(Transform root, bool isIn)
	{
		var gridElements = root.GetComponentsInChildren<GridElement>(true);
		// For example, 0.3 s over 6 elements gives a wait of 0.05 s after each one.
		var delay = _timeOverall/gridElements.Length;

		if (isIn)
		{
			Root.SetActive(true);
		}
		foreach (var t in gridElements)// for each child inside
		{
			if (isIn)
			{
				t.gameObject.SetActive(true);
				t.InAnimation();
			}
			else
			{
				t.OutAnimation();
			}

			yield return new WaitForSeconds(delay);
		}
		if (!isIn)
		{
			Root.SetActive(false);
		}
	}
}
