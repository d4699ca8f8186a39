using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Model
{
    /// <summary>
    /// Catches clicks on an object (a popup's mask) and raises onClick.
    /// </summary>
    public class ClickTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public Action onClick;

        /// <summary>
        /// The listener of go, added when it has none.
        /// </summary>
        public static ClickTriggerListener Get(GameObject go)
        {
            var listener = go.GetComponent<ClickTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ClickTriggerListener>();
            }

            return listener;
        }

        public static void Remove(GameObject go)
        {
            var listener = go.GetComponent<ClickTriggerListener>();
            if (listener != null)
            {
                listener.onClick = null;
                Destroy(listener);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick?.Invoke();
        }
    }
}
