/*
 * Relays pointer click, down, enter, exit and up events from this child object to its parent. Each
 * handler asks the parent for a component that implements the same handler interface and, if one
 * exists, calls it with the unchanged event data. The parent is captured once in Awake, so after a
 * later reparent events still go to the original parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AY_HitArea : MonoBehaviour, IPointerClickHandler, IPointerDownHandler,
    IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    private Transform parentTransform;

    private void Awake()
    {
        parentTransform = transform.parent;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A parent with no matching handler yields null here and the event is dropped; the same
        // check guards each handler below.
        IPointerClickHandler parentEvent = parentTransform.GetComponent<IPointerClickHandler>();
        if (parentEvent != null)
        {
            parentEvent.OnPointerClick(eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IPointerDownHandler parentEvent = parentTransform.GetComponent<IPointerDownHandler>();
        if (parentEvent != null)
        {
            parentEvent.OnPointerDown(eventData);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        IPointerEnterHandler parentEvent = parentTransform.GetComponent<IPointerEnterHandler>();
        if (parentEvent != null)
        {
            parentEvent.OnPointerEnter(eventData);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IPointerExitHandler parentEvent = parentTransform.GetComponent<IPointerExitHandler>();
        if (parentEvent != null)
        {
            parentEvent.OnPointerExit(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IPointerUpHandler parentEvent = parentTransform.GetComponent<IPointerUpHandler>();
        if (parentEvent != null)
        {
            parentEvent.OnPointerUp(eventData);
        }
    }
}
