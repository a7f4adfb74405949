/*
 * Inspector-callable wrappers that log a message or pause the editor through Debug.Break.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DebugCallback : MonoBehaviour
{
    public void Log(string message)
    {
        Debug.Log(message);
    }

	public void Pause()
	{
		Debug.Break();
	}
}
