// Part of the plain stand-in for the Unity engine (headless): UnityEngine.EventSystems. No pointer events are
// raised; tests call the drag handlers directly and set Headless.PointerOverGameObject.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem currentSystem;

        // Never null: made on demand.
        public static EventSystem current
        {
            get { return currentSystem ?? (currentSystem = new EventSystem()); }
            set { currentSystem = value; }
        }

        public bool IsPointerOverGameObject() { return Headless.PointerOverGameObject; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position { get; set; }
    }

    public class EventTrigger : MonoBehaviour { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
