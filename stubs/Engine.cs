// Stand-in for the Unity engine, which can't run here: objects, components and the frame loop that calls
// the scripts' messages and resumes their coroutines. No physics and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Copy(original);
            // Here Awake runs before the position and parent are set, so it sees the original's
            // position and no parent; Unity places and parents the copy first.
            Awake(copy);
            copy.transform.position = position;
            copy.transform.parent = parent;
            return copy;
        }

        static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = original.transform.position;
            //The copy has its own Transform, the first component
            foreach (Component component in original.components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in original.transform)
                Copy(child.gameObject).transform.parent = copy.transform;
            return copy;
        }

        static void Awake(GameObject gameObject)
        {
            foreach (Component component in gameObject.components.ToArray())
                component.Send("Awake");
            foreach (Transform child in gameObject.transform)
                Awake(child.gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found ??= child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                component.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        internal virtual Component CopyTo(GameObject gameObject)
        {
            // Copies every field, private ones too, and leaves references to the original's
            // components unchanged, while Unity copies serialized fields and remaps references
            // within the copied hierarchy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = gameObject;
            return copy;
        }

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            // Reparenting only moves the transform between child lists. Position is a plain world
            // value that neither parenting nor a parent's move ever shifts, unlike in Unity.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled)
                    OnEnabled();
            }
        }

        internal virtual void OnEnabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield at once, as Unity does. But a routine started in Update that
        /// yields null resumes again within the same Frame, not on the next one as in Unity.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The stand-in's own frame loop, in the host's place (not Unity's API).
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, double at)> waiting = new List<(IEnumerator, double)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Each sound that an AudioSource starts.
        public static event Action<AudioClip> played;

        internal static void Play(AudioClip clip) => played?.Invoke(clip);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        // Runs one frame of the given length, which starts when the last one ended: Start and Update of the
        // enabled behaviours, then the coroutines that are due. Returns how many coroutines still wait.
        public static int Frame(float deltaTime)
        {
            Time.now += Time.deltaTime;
            Time.deltaTime = deltaTime;
            foreach (GameObject gameObject in objects.ToArray())
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (behaviour.enabled)
                    {
                        if (started.Add(behaviour))
                            behaviour.Send("Start");
                        behaviour.Send("Update");
                    }
            var due = waiting.FindAll(coroutine => coroutine.at <= Time.now);
            waiting.RemoveAll(coroutine => coroutine.at <= Time.now);
            foreach (var coroutine in due)
                Resume(coroutine.routine);
            Input.down.Clear();
            return waiting.Count;
        }

        // Clears the scene, the time and the input.
        public static void Clear()
        {
            objects.Clear();
            waiting.Clear();
            started.Clear();
            played = null;
            Time.now = Time.deltaTime = 0;
            Input.held.Clear();
            Input.axes.Clear();
            Cursor.visible = true;
        }
    }
}
