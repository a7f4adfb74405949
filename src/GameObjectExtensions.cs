/*
 * Resets a transform's local values, returns the name of the hierarchy's top object, and gets a
 * component or adds it when it is absent.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static Transform ResetLocal(this Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return t;
	}

	public static string GetTopParentName(this GameObject gameObject)
	{
		var transform = gameObject.transform;
		while (transform.parent != null)
		{
			transform = transform.parent;
		}
		return transform.gameObject.name;

	}
	
	public static T GetOrAddComponent<T>(this GameObject g) where T : Component
	{
		var comp = g.GetComponent<T>();
		return comp ?  comp : g.AddComponent<T>();
	}
}
