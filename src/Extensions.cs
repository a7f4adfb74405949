/*
 * Provides a real-time delayed callback, pass-through hooks for acting on or logging a value, and
 * a hash combiner.
 */
using System.Collections;
using UnityEngine;

public static class Extensions
{
	public static IEnumerator DelayedAction(this float delay, System.Action a)
	{
		yield return new WaitForSecondsRealtime(delay);
		a();
	}

	public static T Override<T>(this T o, System.Action<Object> a) where T : Object
	{
		a(o);
		return o;
	}

	public static T Log<T>(this T o)
	{
		Debug.Log(o.ToString());
		return o;
	}

	public static int GenerateHashCode(params int[] fieldHashes)
	{
		unchecked // Overflow is fine, just wrap
		{
			int hash = 17;
			for (int i = 0, count = fieldHashes.Length; i < count; i++)
			{
				// Field order matters here: the fields (1, 2) give (17*23+1)*23+2 = 9018.
				hash = hash * 23 + fieldHashes[i];
			}
			return hash;
		}
	}
}
