using UnityEngine;

/// <summary>
/// The level's input and cameras.
/// </summary>
public class GameInput : MonoBehaviour
{
    public Tap Tap;
    public GameCamera GameCamera;
    public CameraStuff CameraStuff;
}
