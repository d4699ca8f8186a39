// Stand-in for UnityEngine.UI: Text, Image, Button, Toggle/ToggleGroup, InputField, Slider, ScrollRect.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // Interactable unless a parent CanvasGroup says otherwise.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            // This stub walks every parent on each call; Unity caches the result when canvas
            // groups change and stops the walk at a group set to ignore parent groups.
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (g.enabled && !g.interactable)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// These pointer handlers are empty here; in Unity they update the pressed and hover state
        /// and its transition, and a left press on an interactable object selects it.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            Press();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private ToggleGroup m_Group;

        [SerializeField]
        private bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (m_Group != null && m_IsOn && IsActive())
                {
                    m_Group.NotifyToggleOn(this, true);
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        // The toggles of the group: the enabled, active toggles in the scene whose group is this one.
        private List<Toggle> Toggles()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (GameObject go in Scene.AllInHierarchyOrder())
            {
                foreach (Toggle t in go.GetComponents<Toggle>())
                {
                    if (t.group == this && t.IsActive())
                    {
                        list.Add(t);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// This stub does not check that the toggle belongs to the group; Unity throws an
        /// ArgumentException for a toggle not registered with it.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in Toggles())
            {
                if (t == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    t.isOn = false;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return Toggles().Exists(t => t.isOn);
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private string m_Text = "";

        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public int characterLimit { get; set; }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        private void SetText(string value, bool sendCallback)
        {
            // Only null and the character limit are handled here; Unity also removes null
            // characters, drops line breaks and tabs from a single-line field and applies the
            // content type's validation.
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit)
            {
                value = value.Substring(0, characterLimit);
            }
            if (m_Text == value)
            {
                return;
            }
            m_Text = value;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue;

        [SerializeField]
        private float m_MaxValue = 1;

        [SerializeField]
        private bool m_WholeNumbers;

        [SerializeField]
        private float m_Value;

        private SliderEvent m_OnValueChanged = new SliderEvent();

        public virtual float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        private void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers)
            {
                v = Mathf.Round(v);
            }
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private float m_Vertical = 1;

        public float verticalNormalizedPosition
        {
            get { return m_Vertical; }
            // Here the position is only a stored number clamped to 0..1; Unity derives it from the
            // content and viewport bounds and moves the content when it is set, without clamping.
            set { m_Vertical = Mathf.Clamp01(value); }
        }
    }
}
