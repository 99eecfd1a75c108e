// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle messages sent by reflection,
// Invoke, coroutines, Destroy at the end of the frame, and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
            public bool endOfFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a script's message method, public or not, as the engine does; other components have none.
        internal static void Send(Component c, string name, object arg)
        {
            MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            return objects.Where(o => o.live).SelectMany(o => o.components).ToList();
        }

        static List<Component> Subtree(GameObject go, bool activeOnly)
        {
            var found = new List<Component>(go.components);
            foreach (Transform child in go.transform.children)
            {
                if (!activeOnly || child.gameObject.activeSelfValue) found.AddRange(Subtree(child.gameObject, activeOnly));
            }
            return found;
        }

        // After an object was switched on or off, moved or made a prefab: Awake/OnEnable or OnDisable for what changed.
        // The whole hierarchy is active before the first Awake runs.
        internal static void Refresh(GameObject go, bool was)
        {
            if (go.live == was) return;
            List<Component> changed = Subtree(go, true);
            if (!was)
            {
                foreach (Component c in changed)
                {
                    if (!c.destroyed && c.gameObject.live) Wake(c);
                }
                return;
            }
            foreach (Component c in changed)
            {
                if (c.awoken && c is Behaviour b && b.enabledValue) Send(c, "OnDisable", null);
            }
            routines.RemoveAll(r => changed.Contains(r.owner));
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabledValue && c.gameObject.live) Send(c, "OnEnable", null);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            List<Component> gone;
            if (obj is GameObject go)
            {
                if (go.live)
                {
                    go.activeSelfValue = false;
                    Refresh(go, true);
                }
                gone = Subtree(go, false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in gone)
                {
                    c.gameObject.destroyed = true;
                    objects.Remove(c.gameObject);
                }
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c.awoken && c.gameObject.live && c is Behaviour b && b.enabledValue) Send(c, "OnDisable", null);
                c.gameObject.components.Remove(c);
                gone = new List<Component> { c };
            }
            else
            {
                return;
            }
            // No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on destroyed
            // scripts that had awoken.
            foreach (Component c in gone) c.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c) Serializer.Copy(c, pair.Value, map);
            }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.isPrefab = false;
            Refresh(copy, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue, isPrefab = true };
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
                if (c is Behaviour b) ((Behaviour)cc).enabledValue = b.enabledValue;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.isPrefab = false;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }

        // One frame of the player loop.
        internal static void Frame(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtime += dt;
            foreach (Component c in LiveComponents())
            {
                if (c is MonoBehaviour b && b.enabledValue && b.awoken && !b.started && !b.destroyed && b.gameObject.live)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
            fixedClock += Time.deltaTime;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                // Bodies only move here: no contacts are found, so this loop never sends
                // OnTriggerEnter, OnTriggerExit or collision messages, unlike Unity's physics
                // step.
                foreach (Rigidbody body in LiveComponents().OfType<Rigidbody>()) body.Simulate(Time.fixedDeltaTime);
            }
            // No LateUpdate message is sent here, unlike Unity, which calls LateUpdate after
            // Update each frame.
            Broadcast("Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (i.owner.destroyed || Time.time < i.next) continue;
                i.next += i.rate;
                Send(i.owner, i.method, null);
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.endOfFrame && r.frame < Time.frameCount && Time.time >= r.resumeAt && routines.Remove(r)) Advance(r);
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.endOfFrame && r.frame <= Time.frameCount && routines.Remove(r)) Advance(r);
            }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            inFrame = false;
        }

        static float fixedClock;

        static void Broadcast(string message)
        {
            foreach (Component c in LiveComponents())
            {
                if (c is MonoBehaviour b && b.enabledValue && b.started && !b.destroyed && b.gameObject.live) Send(b, message, null);
            }
        }

        internal static void Advance(Routine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.live || !r.steps.MoveNext()) return;
            object wait = r.steps.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.frame = r.endOfFrame && !inFrame ? Time.frameCount + 1 : Time.frameCount;
            r.resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            routines.Add(r);
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            fixedClock = 0f;
        }
    }
}
