/*
 * Serializable non-generic subclass, so a UnityEvent that takes a Vector3 can be shown and wired
 * in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class Vector3Event : UnityEvent<Vector3>
{
}
