/*
 * Stand-in for the Unity engine: float maths. Round rounds halves to even, as Unity's does.
 */
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }
}
