/*
 * Serializable non-generic subclass, so a UnityEvent that takes a RaySegment can be shown and
 * wired in the inspector.
 */
using System;
using UnityEngine.Events;


[Serializable]
public class RaySegmentEvent : UnityEvent<RaySegment>
{
}
