/*
 * Stand-in for the Unity engine and the browser it opens: OpenURL prints the address.
 */
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
