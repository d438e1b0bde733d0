// Stand-in for the game engine's host (UnityEngine): the scene's object tree, the frame loop and
// the coroutines, written for this project. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The scene's top objects; a prefab is an object tree kept out of this list.</summary>
        public static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>Game time in seconds.</summary>
        public static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        /// <summary>An empty scene at time 0, with the saved preferences read again.</summary>
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            time = 0;
            Input.touches = new Touch[0];
            Input.keyDown = KeyCode.None;
            Application.quitRequested = false;
            PlayerPrefs.Reload();
        }

        public static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Active);
        public static IEnumerable<GameObject> Active(GameObject g) =>
            g.activeSelf ? g.transform.children.ToList().SelectMany(c => Active(c.gameObject)).Prepend(g) : Enumerable.Empty<GameObject>();
        public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        /// <summary>
        /// One frame of dt seconds: Start of every script on an active object that has not started,
        /// then Update and FixedUpdate, then the coroutines whose wait is over. Input lasts one frame.
        /// </summary>
        public static void Step(double dt)
        {
            time += dt;
            var scripts = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in scripts) if (Live(s)) Call(s, "Update");
            foreach (var s in scripts) if (Live(s)) Call(s, "FixedUpdate");
            foreach (var r in routines.ToList()) if (r.due <= time + 1e-9) Resume(r);
            Input.touches = new Touch[0];
            Input.keyDown = KeyCode.None;
        }

        static bool Live(MonoBehaviour s) => s != null && s.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour s, string name)
        {
            var key = (s.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        // A routine stops when its object is deactivated or destroyed.
        static void Resume(Routine r)
        {
            if (!Live(r.owner) || !r.body.MoveNext()) routines.Remove(r);
            else r.due = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }
}
