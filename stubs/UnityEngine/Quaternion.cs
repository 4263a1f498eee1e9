/*
 * Stand-in for the Unity engine: a rotation. Transforms here do not rotate, so only identity is
 * needed.
 */
namespace UnityEngine
{
    public struct Quaternion
    {
        public float w;

        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }
}
