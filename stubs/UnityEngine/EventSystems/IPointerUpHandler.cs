/*
 * Stand-in for the Unity engine's event system: a component that takes the pointer's up event.
 */
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
