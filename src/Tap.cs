/*
 * Forwards pointer clicks on this object to a serializable OnClick event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Tap : MonoBehaviour, IPointerClickHandler
{
    public PointerEventDataEvent OnClick = new PointerEventDataEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick.Invoke(eventData);
    }
}
