// Stand-in for Unity's UnityEngine.UI components (no engine here): plain state holders; a button's onClick is a UnityEvent that invokes its listeners.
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

        /// <summary>
        /// Both Find methods always return null here. Unity's return the navigation neighbour above
        /// or below, or null when there is none.
        /// </summary>
        public Selectable FindSelectableOnUp()
        {
            return null;
        }

        public Selectable FindSelectableOnDown()
        {
            return null;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        private bool m_isOn;

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                m_isOn = value;
            }
        }
    }

    public class Slider : Selectable
    {
        private float m_value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                m_value = v;
            }
        }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public bool isFocused { get; private set; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            isFocused = true;
        }
    }
}
