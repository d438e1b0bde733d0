// Stand-in for the game engine (UnityEngine): the object model the game's scripts call, written
// for this project from those calls. Objects, components, the object tree, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || Gone(x) && Gone(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        static bool Gone(Object o) => o is null || o.destroyed;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Active().SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>
        /// Copies a GameObject's tree with its components into the scene; every reference inside the
        /// copy that pointed into the original (fields, array elements, a button's clicks) points into
        /// the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be copied here, whereas Unity also accepts a component and
            // copies its object.
            CloneTree((GameObject)(Object)original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            return (T)map[original];
        }

        static void CloneTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the original's name, whereas Unity adds (Clone) to the copied root's
            // name.
            var to = new GameObject(from.name) { activeSelf = from.activeSelf };
            if (parent != null) to.transform.SetParent(parent);
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (var c in from.components) map[c] = to.AddComponent(c.GetType());
            foreach (var child in from.transform.children) CloneTree(child.gameObject, to.transform, map);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var copy)) return copy;
            if (value is Array array)
            {
                var copies = (Array)array.Clone();
                for (int k = 0; k < array.Length; k++) copies.SetValue(Remap(array.GetValue(k), map), k);
                return copies;
            }
            if (value is Delegate d && d.Target != null && map.TryGetValue(d.Target, out var target))
                return Delegate.CreateDelegate(d.GetType(), target, d.Method);
            if (value is UnityEvent e)
            {
                var events = new UnityEvent();
                foreach (var call in e.calls) events.AddListener((UnityAction)Remap(call, map));
                return events;
            }
            return value;
        }

        /// <summary>Takes a GameObject and its tree out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            // Takes effect at once and accepts only a GameObject, whereas Unity waits until the
            // frame ends and can also remove a single component.
            var go = (GameObject)obj;
            go.transform.Detach();
            foreach (var t in go.transform.Tree())
            {
                t.gameObject.destroyed = t.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // No Awake runs here, whereas Unity calls it at once for a new component on an active
            // object.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The active object of that name, or of that path ("TouchGold/quit").</summary>
        public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name || Host.PathOf(g) == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>Looks at this object and its active children, depth first.</summary>
        public T GetComponentInChildren<T>() => Host.Active(gameObject).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";
    }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector2 localScale;

        public void SetParent(Transform p)
        {
            Detach();
            parent = p;
            // A null parent throws here, whereas Unity moves the object to the scene root.
            p.children.Add(this);
        }

        internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);

        internal void Detach()
        {
            if (parent != null) parent.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parent = null;
        }

        /// <summary>The child at that name or path below this one, active or not.</summary>
        public Transform Find(string path) => path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.gameObject.name == n));
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }
}
