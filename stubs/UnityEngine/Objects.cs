// Stand-in for the Unity engine: objects, components, behaviours and the frame loop that the
// engine's player runs. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            // Only this bool test sees destruction: == is not overloaded, so a destroyed object
            // still differs from null, unlike Unity, where it compares equal to null.
            return (object)o != null && !o.destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            Host.destroys.Add(o);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                Host.awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, and Awake and Start wait for the next frame, whereas Unity
            // runs Awake on a newly active object inside SetActive.
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.resume(this, routine);
        }

        internal void message(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Only methods without parameters are found, and a returned IEnumerator is
                // dropped, so an IEnumerator Start does not run as a coroutine as it would in
                // Unity.
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    Host.guard(() => m.Invoke(this, null));
                    return;
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            // No rotation or scale: a world position is the parents' offsets summed, unlike
            // Unity's full transform.
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Keeps the world position, as the engine does by default.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// The engine's player loop, for the host: scenes are built by the builders it registers,
    /// and each call to frame runs one frame in real time.
    /// </summary>
    public static class Host
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static string sceneToLoad;

        public static void frame(float step)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => b && b.gameObject.activeInHierarchy))
            {
                awake(b);
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    b.message("Start");
                }
            }
            foreach (MonoBehaviour b in live.Where(b => b && b.enabled && b.started && b.gameObject.activeInHierarchy))
                b.message("Update");
            foreach (var r in routines.ToArray())
            {
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy)
                    resume(r.owner, r.routine);
            }
            foreach (Object o in destroys.ToArray())
                destroy(o);
            destroys.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject o in objects.ToArray())
                    destroy(o);
                routines.Clear();
                scenes[name]();
            }
            int left = (int)(step * 1000 - watch.ElapsedMilliseconds);
            if (left > 0)
                Thread.Sleep(left);
        }

        internal static void awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.awoken)
            {
                b.awoken = true;
                b.message("Awake");
            }
        }

        /// <summary>Runs the coroutine up to its next yield, unless what it waits for is not done.</summary>
        internal static void resume(MonoBehaviour owner, IEnumerator routine)
        {
            IWait wait = routine.Current as IWait;
            if (wait != null && wait.waiting())
                routines.Add((owner, routine));
            else if (guard(() => routine.MoveNext()))
                routines.Add((owner, routine));
        }

        /// <summary>An exception in a script is logged, and the frame goes on, as in the engine.</summary>
        internal static bool guard(Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message);
                return false;
            }
        }

        internal static void guard(Action call)
        {
            guard(() => { call(); return false; });
        }

        static void destroy(Object o)
        {
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                    destroy(child.gameObject);
                go.transform.SetParent(null);
                go.components.ForEach(x => x.destroyed = true);
                objects.Remove(go);
            }
            else if (c != null)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
    }

    internal interface IWait
    {
        bool waiting();
    }
}
