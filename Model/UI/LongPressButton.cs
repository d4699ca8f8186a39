/*
 * Extends the UI Button with a hold timer: OnPointerDown stamps the time, Update fires onLongPress
 * once the hold reaches LongPressSeconds, and the longPressed flag makes the following
 * OnPointerClick return without a click. Releasing or leaving the button first stops the timer.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Model
{
    /// <summary>
    /// A Button that also raises onLongPress once it has been held down for LongPressSeconds.
    /// A press that ended as a long press does not raise onClick as well.
    /// </summary>
    public class LongPressButton : Button
    {
        private const float LongPressSeconds = 0.5f;

        public UnityEvent onLongPress = new UnityEvent();

        private bool pressing;
        private bool longPressed;
        private float pressTime;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            pressing = true;
            longPressed = false;
            // Real time ignores Time.timeScale, so a slowed or paused game still times the hold.
            pressTime = Time.realtimeSinceStartup;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            pressing = false;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            pressing = false;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // A long press with no click after it leaves this flag set, but the next OnPointerDown
            // clears it before it can swallow a later click.
            if (longPressed)
            {
                longPressed = false;
                return;
            }

            base.OnPointerClick(eventData);
        }

        private void Update()
        {
            if (!pressing || !interactable)
            {
                return;
            }

            // A press at 10.0 fires on the frame at 10.5. Clearing pressing keeps it to one firing
            // per press.
            if (Time.realtimeSinceStartup - pressTime >= LongPressSeconds)
            {
                pressing = false;
                longPressed = true;
                onLongPress.Invoke();
            }
        }
    }
}
