// Stand-in for Unity's UnityEngine.EventSystems (no engine here): plain state holders, no input is ever dispatched.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 delta { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_current;

        /// <summary>The live EventSystem (found in the scene when none was set).</summary>
        public static EventSystem current
        {
            get
            {
                // Unity's EventSystem registers itself when enabled, and its getter never searches
                // the scene; this stub finds one on first use and keeps it.
                if (s_current == null)
                {
                    s_current = FindObjectOfType<EventSystem>();
                }
                return s_current;
            }
            set { s_current = value; }
        }

        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // Only stores the object; Unity also sends deselect and select events.
            currentSelectedGameObject = selected;
        }
    }

    public class EventTrigger : MonoBehaviour, IPointerUpHandler
    {
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }
}
