/*
 * Returns the Camera on this object; RequireComponent makes sure one is there.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GameCamera : MonoBehaviour
{
    public Camera Camera
    {
        get { return GetComponent<Camera>(); }
    }
}
