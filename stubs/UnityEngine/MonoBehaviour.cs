/*
 * Stand-in for the Unity engine: the base of the game's scripts. Their Awake, Start and Update are
 * found by name and called by the Runtime's player loop.
 */
using System;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runtime.AddInvoke(this, methodName, time, repeatRate);
        }
    }
}
