// Stand-in for the Unity engine, which is not here: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        bool destroyed;

        /// <summary>
        /// Only flags the object, so it tests false at once; Unity delays destruction until after
        /// the current Update loop and also destroys a game object's components and children.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
                obj.destroyed = true;
        }

        // A destroyed or unset object counts as false, and as equal to null.
        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Print(name + (value ? " on" : " off"));
            if (activeInHierarchy)
                Awaken();
        }

        // Sources set to play on awake start when their object becomes active.
        internal void Awaken()
        {
            if (!active)
                return;
            foreach (var source in GetComponents<AudioSource>())
                if (source.playOnAwake && source.enabled)
                    source.Play();
            foreach (var child in transform.children)
                child.gameObject.Awaken();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that no active object carries gives null here, unlike Unity, which throws when the
        /// tag is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);

        /// <summary>
        /// A method that no behaviour has is skipped silently, while Unity by default logs an error
        /// when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        // Message methods are private, so they are found by name; an exception is reported and the
        // frame goes on, as in the engine.
        internal object Call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                Engine.Print($"{e.GetType().Name} in {GetType().Name}.{methodName}: {e.Message}");
                return null;
            }
        }

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        // The world position is the parent's position plus the local one; rotation and scale
        // are not carried down.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            // The local position is kept, so the world position moves with the new parent; Unity's
            // parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }
}
