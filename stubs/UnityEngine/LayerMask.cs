/*
 * Stand-in for the Unity engine: the project's layers, Unity's own and the game's.
 */
using System;

namespace UnityEngine
{
    public static class LayerMask
    {
        private static readonly string[] layers =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Code Blocks", "Toolbar", "Dragging"
        };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
        }
    }
}
