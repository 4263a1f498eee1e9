/*
 * Stand-in for the Unity engine: a drawn object, of which the scripts read only the bounds.
 */
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Bounds bounds;
    }
}
