using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;


/// <summary>
/// Concrete subclass so a pointer event can be serialized in the Inspector.
/// </summary>
[Serializable]
public class PointerEventDataEvent : UnityEvent<PointerEventData>
{
}
