/*
 * A ScrollRect that ignores drag movement while two or more pointers are dragging it. Begin-drag
 * records each pointer id and end-drag removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SingleTouchScrollRect: ScrollRect
{
    List<int> pointerIdList = new List<int>();

    public override void OnBeginDrag(PointerEventData eventData)
    {
        pointerIdList.Add(eventData.pointerId);
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        // With a second id listed, every OnDrag is dropped, so neither finger scrolls.
        if (pointerIdList.Count < 2)
        {
            base.OnDrag(eventData);
        }
    }
        
    public override void OnEndDrag(PointerEventData eventData)
    {
        pointerIdList.Remove(eventData.pointerId);
        base.OnEndDrag(eventData);
    }
}
