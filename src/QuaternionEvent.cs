/*
 * Serializable non-generic subclass, so a UnityEvent that takes a Quaternion can be shown and
 * wired in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class QuaternionEvent : UnityEvent<Quaternion>
{
}
