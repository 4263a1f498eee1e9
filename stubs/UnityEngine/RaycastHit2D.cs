/*
 * Stand-in for the Unity engine: what a cast hit; transform is null when it hit nothing.
 */
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Transform transform;
        public float distance;
    }
}
