// A plain stand-in for the Unity engine, not the real thing: the frame loop and the scene
// loading that the host part (the example, the tests) drives. This is not Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.02f;
        /// <summary>The scene builders, by the names that Application.LoadLevel is given.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool Quit;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        internal static double time;
        internal static int frame;
        internal static string pendingLevel;
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> held;

        /// <summary>One frame: destroyed objects removed, Starts due, FixedUpdate, bodies moved, Update, coroutines resumed, destroyed objects removed, a pending level loaded.</summary>
        public static void Step()
        {
            RemoveDoomed();
            frame++;
            time += Time.deltaTime;
            Input.NextFrame();
            Call("FixedUpdate");
            foreach (var body in Live<Rigidbody2D>().ToList())
                body.Move();
            Call("Update");
            foreach (var r in Routines.ToList())
                if (!r.done && frame >= r.wakeFrame && time >= r.wakeTime - 1e-6)
                    r.Resume();
            Routines.RemoveAll(r => r.done);
            RemoveDoomed();
            if (pendingLevel != null)
                Load(pendingLevel);
        }

        /// <summary>Runs frames for that many seconds of game time, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Frame) && !Quit; i++)
                Step();
        }

        /// <summary>Destroys every object not kept, then builds the named scene; Awake waits for the builder to return.</summary>
        public static void Load(string name)
        {
            pendingLevel = null;
            foreach (var o in Objects.Where(o => !o.transform.root.gameObject.keep).ToList())
                Remove(o);
            Application.loadedLevelName = name;
            if (!Scenes.TryGetValue(name, out var build))
                return;
            held = new List<Component>();
            try
            {
                build();
            }
            finally
            {
                var woken = held;
                held = null;
                foreach (var c in woken)
                    if (c.gameObject.activeInHierarchy)
                        Wake(c);
            }
        }

        /// <summary>Clears everything between runs: objects, coroutines, time, input, saved prefs.</summary>
        public static void Clear()
        {
            foreach (var o in Objects.ToList())
                Remove(o);
            Routines.Clear();
            doomed.Clear();
            time = frame = 0;
            pendingLevel = null;
            Quit = false;
            Time.timeScale = 1;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            Input.NextFrame();
            Input.NextFrame();
        }

        /// <summary>The components of type T on active objects, in creation order.</summary>
        internal static IEnumerable<T> Live<T>() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        internal static void Doom(Object o) => doomed.Add(o);

        internal static void StopInactive()
        {
            foreach (var r in Routines)
                if (!r.owner.gameObject.activeInHierarchy)
                    r.done = true;
        }

        /// <summary>Carries out the destructions asked for, so that a destroyed object gets no further call.</summary>
        static void RemoveDoomed()
        {
            foreach (var o in doomed.ToList())
                Remove(o);
            doomed.Clear();
        }

        static void Remove(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    Remove(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                Objects.Remove(go);
                foreach (var c in go.components)
                    c.destroyed = true;
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
            foreach (var r in Routines)
                if (r.owner.destroyed)
                    r.done = true;
        }

        internal static void Wake(Component c)
        {
            if (held != null)
                held.Add(c);
            else if (!c.awoken)
            {
                c.awoken = true;
                Invoke(c, "Awake", null);
            }
        }

        static void Call(string method)
        {
            var live = Live<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Invoke(b, "Start", null);
            }
            foreach (var b in live)
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Invoke(b, method, null);
        }

        /// <summary>Calls a method of that name, public or private, with the value when it takes one.</summary>
        internal static void Invoke(Component c, string name, object value)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
