// Stand-in for the Unity engine's object model: UnityEngine.Object, GameObject, Component, Behaviour and
// MonoBehaviour, with scene membership, active state, lifecycle messages, Destroy, Instantiate and the Find calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject gives an empty array here,
            // unlike Unity, which returns the active GameObjects.
            return Engine.LiveComponents().OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isPrefab;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool live { get { return activeInHierarchy && !transform.root.gameObject.isPrefab; } }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                int at = transform == null ? 0 : components.IndexOf(transform);
                if (transform != null) { components.RemoveAt(at); transform.Handover(t); }
                components.Insert(at, t);
                transform = t;
            }
            else
            {
                components.Add(c);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = live;
            activeSelfValue = value;
            Engine.Refresh(this, was);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(req.type.IsInstanceOfType)) AddComponent(req.type);
            }
            if (type.IsInstanceOfType(transform)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            Serializer.FillEmpty(c, 0);
            Attach(c);
            if (live) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelfValue) child.gameObject.Collect(found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!live) return;
            foreach (Component c in components.ToArray())
            {
                // A method that no component has is skipped silently here, unlike Unity, whose
                // default SendMessage options log an error when nothing receives the message.
                if (!c.destroyed) Engine.Send(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.live);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.live).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string t) { return gameObject.CompareTag(t); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && gameObject.live) Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // On an object that is not live the routine is dropped silently here, while Unity logs
            // an error instead of starting it.
            if (gameObject.live) Engine.Advance(new Engine.Routine { owner = this, steps = routine });
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
