/*
 * Stand-in for the Unity engine: DragDrop names UnityEngine.Random in a using alias but calls
 * none of its members.
 */
namespace UnityEngine
{
    public static class Random
    {
    }
}
