/*
 * Stand-in for the Unity engine's event system: a component that takes the pointer's click event.
 */
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
