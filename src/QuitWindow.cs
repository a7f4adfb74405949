/*
 * Saves PlayerPrefs to disk whenever the window is enabled; QuitGame disposes each thread object
 * of the current process and then kills the process.
 */
using System.Diagnostics;
using UnityEngine;

public class QuitWindow : MonoBehaviour
{
    private void OnEnable()
    {
        PlayerPrefs.Save();
    }

    public void QuitGame()
    {
        foreach (ProcessThread thread in Process.GetCurrentProcess().Threads)
        {
            thread.Dispose();
        }

        Process.GetCurrentProcess().Kill();
    }
}
