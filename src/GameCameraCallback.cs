/*
 * Write-only property that forwards to the level's PauseAndBlur, so UnityEvents can set it from
 * the inspector.
 */
using UnityEngine;

public class GameCameraCallback : MonoBehaviour
{
    public bool PauseAndBlur
    {
        set { Level.Instance.PauseAndBlur = value; }
    }
}
