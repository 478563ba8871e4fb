/*
 * Forwards a UI element's pointer down, drag and pointer up events, with their PointerEventData,
 * to delegates that other code assigns.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonPointerDown : MonoBehaviour,IPointerDownHandler,IDragHandler,IPointerUpHandler
{
    public VoidDelegate onPointDown;
    public VoidDelegate onDrag;
    public VoidDelegate onPointUp;
    public delegate void VoidDelegate(PointerEventData eventData);

    /// <summary>
    /// Each handler checks its delegate for null first, so an event with no delegate assigned is
    /// ignored.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onPointUp != null)
        {
            onPointUp(eventData);
        }
    }
}
