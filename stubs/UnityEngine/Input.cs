/*
 * Stand-in for the Unity engine: the mouse, as the host sets it.
 */
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return Runtime.mousePosition; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Runtime.mouseHeld;
        }
    }
}
