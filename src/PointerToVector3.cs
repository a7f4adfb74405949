/*
 * Raises a pointer event again as the world position hit by its current raycast, so Vector3
 * listeners can consume pointer input.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerToVector3 : MonoBehaviour
{
    public Vector3Event OnInvoke = new Vector3Event();

    public void Invoke(PointerEventData p)
    {
        OnInvoke.Invoke(p.pointerCurrentRaycast.worldPosition);
    }
}
