/*
 * Stand-in for the Unity engine: loads assets from the game's Resources folder, copied beside the
 * build. Gives null when no file is there, and the same object for the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object, new()
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                string name = Path.GetFileName(path);
                if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
                    return null;
                asset = new T { name = name };
                loaded[path] = asset;
            }
            return asset as T;
        }
    }
}
