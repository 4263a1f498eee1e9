/*
 * Stand-in for the Unity engine's event system: a pointer event, with the object the pointer is
 * over.
 */
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter;
    }
}
