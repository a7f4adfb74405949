/*
 * Serializable non-generic subclass, so a UnityEvent that takes a float can be shown and wired in
 * the inspector.
 */
using System;
using UnityEngine.Events;


[Serializable]
public class FloatEvent : UnityEvent<float>
{
}
