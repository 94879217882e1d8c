/*
 * Turns pointer and selection events from Unity's EventSystem into per-object delegate callbacks,
 * each passed the GameObject the listener sits on. Callers get or attach the listener with Get and
 * assign a delegate; unassigned delegates are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Class to handle callback events.
/// </summary>

public class UIEventListener : EventTrigger
{

    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick, onDown, onEnter, onExit, onUp, onSelect, onUpdateSelect;

    /// <summary>
    /// Reuses an existing listener, so repeated calls on one object share a single component.
    /// </summary>
    static public UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }



    public override void OnPointerClick(PointerEventData eventData)
    {
        // The button sound plays after the handler on every click, even when no onClick is set.
        if (onClick != null) onClick(gameObject);

        Util.PlayVoice("button");
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject);

    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject);
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject);
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject);
    }
    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }
    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }
}
