// Stand-in for the Unity engine's object model and player loop (objects, components, Start/Update,
// coroutines, Destroy and Instantiate). PlayerLoop is the one part Unity does not have: the host
// calls it to start a new launch and to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool alive(Object o) { return (object)o != null && !o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
                return !alive(a) && !alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return alive(o); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            if (alive(o))
                PlayerLoop.destroyQueue.Add(o);
        }

        // Live components of type T on objects active in the hierarchy, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in PlayerLoop.objects.ToArray())
                if (alive(go) && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && alive(c))
                            found.Add(t);
            return found.ToArray();
        }

        // Copies a GameObject with its components; fields are copied as they are.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb)
                    mb.started = false;
                copy.components.Add(clone);
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && c)
                    return t;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    // Positions are world positions; parent only decides activeInHierarchy.
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Transform parent { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine at once up to its first yield, then from the player loop.
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.step(new PlayerLoop.Routine { owner = this, body = routine });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float since;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static int frameCount;

        // A new launch: an empty scene, time running from zero, preferences read again from disk.
        public static void Clear()
        {
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Input.buttonHeld = false;
            Input.endFrame();
            PlayerPrefs.values = null;
            Social.clear();
        }

        // One frame of the given length: Start, Update, coroutines, end-of-frame coroutines, Destroy.
        public static void RunFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in running())
                if (!mb.started)
                {
                    mb.started = true;
                    call(mb, "Start");
                }
            foreach (MonoBehaviour mb in running())
                if (mb.started && mb && mb.enabled && mb.gameObject.activeInHierarchy)
                    call(mb, "Update");

            foreach (Routine r in routines.ToArray())
            {
                object wait = r.body.Current;
                if (wait is WaitForEndOfFrame || r.frame == frameCount)
                    continue;
                if (wait is WaitForSeconds w && Time.time < r.since + w.seconds)
                    continue;
                resume(r);
            }
            foreach (Routine r in routines.ToArray())
                if (r.body.Current is WaitForEndOfFrame)
                    resume(r);

            foreach (Object o in destroyQueue)
            {
                o.destroyed = true;
                if (o is GameObject go)
                {
                    foreach (Component c in go.components)
                        c.destroyed = true;
                    objects.Remove(go);
                }
            }
            destroyQueue.Clear();
            Input.endFrame();
        }

        static List<MonoBehaviour> running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
                if (mb.enabled)
                    list.Add(mb);
            return list;
        }

        static void call(MonoBehaviour mb, string method)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // An exception is logged and the frame goes on, as in Unity.
            try
            {
                if (m != null)
                    m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        // A routine stops with its owner's object, as in Unity.
        static void resume(Routine r)
        {
            routines.Remove(r);
            if (r.owner && r.owner.gameObject.activeInHierarchy)
                step(r);
        }

        internal static void step(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.frame = frameCount;
            r.since = Time.time;
            routines.Add(r);
        }
    }
}
