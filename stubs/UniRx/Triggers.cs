// UniRx stand-in: the pointer-click trigger component and its observable.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UniRx.Triggers
{
    /// <summary>
    /// Unlike UniRx, this trigger sends no completion when it is destroyed, so subscribers stay
    /// attached until they are disposed.
    /// </summary>
    public class ObservablePointerClickTrigger : MonoBehaviour, IPointerClickHandler
    {
        [NonSerialized] Subject<PointerEventData> onPointerClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onPointerClick != null) onPointerClick.OnNext(eventData);
        }

        public IObservable<PointerEventData> OnPointerClickAsObservable()
        {
            if (onPointerClick == null) onPointerClick = new Subject<PointerEventData>();
            return onPointerClick;
        }
    }

    public static class ObservableTriggerExtensions
    {
        // Reuses the object's trigger or adds one.
        public static IObservable<PointerEventData> OnPointerClickAsObservable(this Component component)
        {
            GameObject go = component.gameObject;
            ObservablePointerClickTrigger trigger = go.GetComponent<ObservablePointerClickTrigger>();
            if (trigger == null) trigger = go.AddComponent<ObservablePointerClickTrigger>();
            return trigger.OnPointerClickAsObservable();
        }
    }
}
