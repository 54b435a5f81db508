// Stand-in for Unity's UnityEngine.UI components (no engine here): plain state holders; buttons fire their UnityEvents.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>What FindSelectableOnUp answers (no layout here to search).</summary>
        public Selectable selectOnUp { get; set; }

        /// <summary>What FindSelectableOnDown answers (no layout here to search).</summary>
        public Selectable selectOnDown { get; set; }

        public Selectable FindSelectableOnUp()
        {
            return selectOnUp;
        }

        public Selectable FindSelectableOnDown()
        {
            return selectOnDown;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_isOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value)
                {
                    return;
                }
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_value == v)
                {
                    return;
                }
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public string text { get; set; } = "";
        public bool isFocused { get; private set; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            isFocused = true;
        }
    }
}
