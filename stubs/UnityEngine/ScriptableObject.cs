/*
 * Stand-in for the Unity engine: a data object outside any scene. CreateInstance runs its Awake;
 * one made with new stays plain.
 */
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T));
            Runtime.Call(instance, "Awake");
            return instance;
        }
    }
}
