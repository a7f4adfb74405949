using UnityEngine;

/// <summary>
/// The projectors that render with the game camera; the blur turns them off.
/// </summary>
public class CameraStuff : MonoBehaviour
{
    public Camera LightProjector;
    public ShadowProjector ShadowProjector;
}
