/*
 * Serializable non-generic subclass, so a UnityEvent that takes a bool can be shown and wired in
 * the inspector.
 */
using System;
using UnityEngine.Events;


[Serializable]
public class BoolEvent : UnityEvent<bool>
{
}
