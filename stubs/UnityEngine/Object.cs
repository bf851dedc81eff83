// Stand-in for the Unity engine's object model (the engine is not here): scene objects, components,
// their lifecycle calls and messages, as the project's scripts, the example and the tests call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // The first one on an active object of the scene.
        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            scene.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var wasEnabled = GetComponentsInChildren<MonoBehaviour>();
            activeSelf = value;
            if (value)
            {
                foreach (var b in GetComponentsInChildren<MonoBehaviour>()) b.enable();
            }
            else
            {
                foreach (var b in wasEnabled) b.call("OnDisable");
            }
        }

        // Adding a RectTransform replaces the Transform, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t && components.Count > 0)
            {
                t.takePlaceOf(transform);
                components[0] = t;
            }
            else
            {
                components.Add(c);
            }
            if (c is MonoBehaviour b && activeInHierarchy) b.enable();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (var child in transform.children.ToArray())
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            deliver(methodName, options, GetComponents<MonoBehaviour>());
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            deliver(methodName, options, GetComponentsInChildren<MonoBehaviour>());
        }

        void deliver(string methodName, SendMessageOptions options, MonoBehaviour[] receivers)
        {
            int received = activeInHierarchy ? receivers.Count(b => b.call(methodName)) : 0;
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, options);
    }

    /// <summary>
    /// Behaviour here has no enabled flag, unlike Unity's. So every MonoBehaviour counts as enabled
    /// for SetActive, messages and frames.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            if (step(c)) coroutines.Add(c);
            return c;
        }

        internal bool step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays by time here. Any other yielded value, a Coroutine
            // included, resumes next frame, whereas Unity waits for a yielded Coroutine to finish.
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            return true;
        }

        internal void enable()
        {
            if (!awoken)
            {
                awoken = true;
                call("Awake");
            }
            call("OnEnable");
        }

        // Calls a parameterless method of that name, private ones and those of base classes too.
        internal bool call(string methodName)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    // An exception from the invoked method reaches the caller here, out of
                    // EngineLoop.Step too. Unity instead logs it and goes on with the other
                    // scripts.
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return true;
                }
            }
            return false;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class ExecuteInEditModeAttribute : System.Attribute
    {
    }

    public class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
