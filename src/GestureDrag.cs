/*
 * Forwards Unity's drag callbacks for this object (begin, each move and end) to three serializable
 * events, so listeners can be added in code or in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GestureDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public PointerEventDataEvent OnDragBegin = new PointerEventDataEvent();
    public PointerEventDataEvent OnDragEvent = new PointerEventDataEvent();
    public PointerEventDataEvent OnDragEnd = new PointerEventDataEvent();

    public void OnBeginDrag(PointerEventData eventData)
    {
        OnDragBegin.Invoke(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        OnDragEvent.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnDragEnd.Invoke(eventData);
    }
}
