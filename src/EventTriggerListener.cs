using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer callbacks on a UI object without a Button: Get(go) adds (or finds) the listener, whose
/// onEnter (with the object)/onExit/onDown/onUp are called by the EventSystem's pointer events on that object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Action<GameObject> onEnter;
    public Action<PointerEventData> onExit;
    public Action<PointerEventData> onDown;
    public Action<PointerEventData> onUp;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        return listener != null ? listener : go.AddComponent<EventTriggerListener>();
    }

    public void OnPointerEnter(PointerEventData eventData) { if (onEnter != null) onEnter(gameObject); }
    public void OnPointerExit(PointerEventData eventData) { if (onExit != null) onExit(eventData); }
    public void OnPointerDown(PointerEventData eventData) { if (onDown != null) onDown(eventData); }
    public void OnPointerUp(PointerEventData eventData) { if (onUp != null) onUp(eventData); }
}
