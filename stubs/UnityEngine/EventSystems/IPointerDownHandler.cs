/*
 * Stand-in for the Unity engine's event system: a component that takes the pointer's down event.
 */
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
