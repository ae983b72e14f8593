// Stand-in for the Unity engine: UnityEngine.EventSystems.EventSystem; no UI element is ever under a swipe here.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
