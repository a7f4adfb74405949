/*
 * Serializable non-generic subclass, so a UnityEvent that takes a GameObject can be shown and
 * wired in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class GameObjectEvent : UnityEvent<GameObject>
{
}
