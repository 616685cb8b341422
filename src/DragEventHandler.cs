/*
 * Relays Unity EventSystem drag-and-drop events on this object to callbacks that other code
 * subscribes at run time. Each of the four events has its own multicast delegate field. The Add
 * and Remove methods combine callbacks into that field or take them out of it. The matching
 * handler calls the field only when it has subscribers. On destroy all four fields are emptied, so
 * no subscriber stays referenced by the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class DragEventHandler : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public delegate void OnBeginDragCallback(PointerEventData eventData);
    public delegate void OnDragCallback(PointerEventData eventData);
    public delegate void OnEndDragCallback(PointerEventData eventData);
    public delegate void OnDropCallback(PointerEventData eventData);

    /// <summary>
    /// Null means no subscribers; adding the same callback twice makes it run twice per event, and
    /// one removal drops a single occurrence.
    /// </summary>
    private OnBeginDragCallback onBeginDragList;
    private OnDragCallback onDragList;
    private OnEndDragCallback onEndDragList;
    private OnDropCallback onDropList;


    public void AddOnBeginDrag(OnBeginDragCallback cb)
    {
        onBeginDragList += cb;
    }

    public void AddOnDrag(OnDragCallback cb)
    {
        onDragList += cb;
    }

    public void AddOnEndDrag(OnEndDragCallback cb)
    {
        onEndDragList += cb;
    }

    public void AddOnDrop(OnDropCallback cb)
    {
        onDropList += cb;
    }


    /// <summary>
    /// Removing a callback that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveOnBeginDrag(OnBeginDragCallback cb)
    {
        onBeginDragList -= cb;
    }

    public void RemoveOnDrag(OnDragCallback cb)
    {
        onDragList -= cb;
    }

    public void RemoveOnEndDrag(OnEndDragCallback cb)
    {
        onEndDragList -= cb;
    }

    public void RemoveOnDrop(OnDropCallback cb)
    {
        onDropList -= cb;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The null check is needed because invoking a null delegate throws; subscribers run in the
        // order they were added.
        if (onBeginDragList != null)
            onBeginDragList(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDragList != null)
            onDragList(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDragList != null)
            onEndDragList(eventData);
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (onDropList != null)
            onDropList(eventData);
    }

    void OnDestroy()
    {
        // Loops over a snapshot of the invocation list, since each removal reassigns the field; a
        // null field yields an empty array and skips the loop.
        Delegate[] delList = onBeginDragList != null ? onBeginDragList.GetInvocationList() : new Delegate[0];
        for (int i = 0; i < delList.Length; i++)
        {
            onBeginDragList -= delList[i] as OnBeginDragCallback;
        }

        delList = onDragList != null ? onDragList.GetInvocationList() : new Delegate[0];
        for (int i = 0; i < delList.Length; i++)
        {
            onDragList -= delList[i] as OnDragCallback;
        }

        delList = onEndDragList != null ? onEndDragList.GetInvocationList() : new Delegate[0];
        for (int i = 0; i < delList.Length; i++)
        {
            onEndDragList -= delList[i] as OnEndDragCallback;
        }

        delList = onDropList != null ? onDropList.GetInvocationList() : new Delegate[0];
        for (int i = 0; i < delList.Length; i++)
        {
            onDropList -= delList[i] as OnDropCallback;
        }
    }
}
