/*
 * Stand-in for the Unity engine: its player loop, which the host drives. The host registers a
 * builder for each scene, boots the first one and steps frames. A frame runs Start for the scripts
 * not started yet, Update on each active script, the InvokeRepeating calls that are due, then the
 * deferred destroys and scene load. A loaded scene's objects all exist before any Awake runs;
 * Instantiate and AddComponent at run time call Awake at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        public const float FrameStep = 0.02f;

        public static bool mouseHeld;
        public static Vector3 mousePosition;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static double time;
        internal static string sceneName;
        internal static string pendingScene;

        private class Invoke
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly List<Invoke> invokes = new List<Invoke>();
        private static int awakeHeld;

        /// <summary>
        /// Root objects of the loaded scene and of those kept by DontDestroyOnLoad, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(go => go.transform.parent == null).ToList(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys everything, kept objects too, and loads the first scene.
        /// </summary>
        public static void Boot(string firstScene)
        {
            foreach (GameObject go in Roots)
                Kill(go);
            doomed.Clear();
            invokes.Clear();
            time = 0;
            mouseHeld = false;
            pendingScene = null;
            Load(firstScene);
        }

        /// <summary>
        /// Takes an object and its children out of the scene as a prefab: nothing finds, updates or
        /// wakes it, and a scene load leaves it, while Instantiate copies it into the scene.
        /// </summary>
        public static GameObject ToPrefab(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour b)
                    behaviours.Remove(b);
            foreach (Transform child in go.transform.children)
                ToPrefab(child.gameObject);
            return go;
        }

        public static void Frame()
        {
            time += FrameStep;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours.ToList())
                if (Live(b) && b.started)
                    Call(b, "Update");
            foreach (Invoke invoke in invokes.ToList())
            {
                while (Live(invoke.target) && invoke.due <= time + 1e-6)
                {
                    Call(invoke.target, invoke.method);
                    invoke.due += invoke.rate;
                }
                if (!invoke.target)
                    invokes.Remove(invoke);
            }
            foreach (Object o in doomed.ToList())
                Kill(o);
            doomed.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                if (scenes.ContainsKey(name))
                    Load(name);
                else
                    Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not among the host's scenes.");
            }
        }

        /// <summary>
        /// Runs a piece of game code as Unity does: an exception is printed and play goes on.
        /// </summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        private static bool Live(MonoBehaviour b)
        {
            return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Load(string name)
        {
            foreach (GameObject go in Roots)
                if (!go.dontDestroyOnLoad)
                    Kill(go);
            sceneName = name;
            awakeHeld++;
            scenes[name]();
            awakeHeld--;
            foreach (GameObject go in Roots)
                AwakeTree(go);
        }

        private static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                    Kill(child.gameObject);
                go.transform.SetParent(null, false);
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour script)
                        behaviours.Remove(script);
                    c.destroyed = true;
                }
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            if (o is MonoBehaviour b)
                behaviours.Remove(b);
            o.destroyed = true;
        }

        internal static void Destroy(Object o)
        {
            if (o)
                doomed.Add(o);
        }

        internal static void TryAwake(MonoBehaviour b)
        {
            if (!b.awoken && awakeHeld == 0 && !b.gameObject.isAsset && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour b)
                    TryAwake(b);
            foreach (Transform child in go.transform.children.ToList())
                AwakeTree(child.gameObject);
        }

        /// <summary>
        /// Calls the most derived parameterless method of that name, private ones included.
        /// </summary>
        internal static void Call(object target, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(method, flags, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    Run(() => m.Invoke(target, null));
                    return;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new Invoke { target = target, method = method, due = time + delay, rate = rate });
        }

        private static bool Serialized(FieldInfo f, bool engineType)
        {
            return !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (engineType || f.IsPublic);
        }

        /// <summary>
        /// Public List fields of a script start as empty lists, as Unity's serializer leaves them.
        /// </summary>
        internal static void StartLists(MonoBehaviour b)
        {
            foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(b) == null)
                    f.SetValue(b, Activator.CreateInstance(f.FieldType));
        }

        /// <summary>
        /// Copies an object with its children and components, as Instantiate does: serialized
        /// fields are copied, with references inside the copied tree pointing at the copies. The
        /// copy is named "NAME(Clone)", keeps layer, tag and world position unless given one, and
        /// wakes once whole.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            awakeHeld++;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
            awakeHeld--;
            AwakeTree(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = source.transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (c != source.transform)
                    map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, engineType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
