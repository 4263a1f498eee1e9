/*
 * Stand-in for the Unity engine: game time, advanced by the Runtime one fixed step a frame.
 */
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Runtime.FrameStep; } }
        public static float time { get { return (float)Runtime.time; } }
    }
}
