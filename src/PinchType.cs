/*
 * Pinch gesture kinds; None is -1, so Zoom takes the value 0.
 */
using UnityEngine;

public enum PinchType
{
    None = -1,
    Zoom
}
