// Stand-in for the Unity engine: core (objects, components, transforms, lifecycle, coroutines, engine loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        private static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The target's whole hierarchy is moved through its root here, while Unity acts only
            // on a root object or a component on one, and just warns for a child.
            if (go != null) go.transform.root.gameObject.ownScene = SceneManager.dontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, true, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene ownScene;
        private bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public Scene scene => transform.root.gameObject.ownScene;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }

        /// <summary>A Transform-derived type among the components (e.g. RectTransform) replaces the plain Transform.</summary>
        public GameObject(string name, params Type[] components)
            : this(components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), name)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(Type transformType, string name)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(transformType, true);
            transform.gameObject = this;
            this.components.Add(transform);
            ownScene = SceneManager.GetActiveScene();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }


        /// <summary>
        /// Any string works as a tag here, so a tag that is not defined gives null, while Unity
        /// throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            // Only the first type a RequireComponent names is added here, while Unity adds every
            // missing type the attribute names, up to three.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = Attach(type);
            Engine.Sync(this);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        private Transform ReplaceTransform(Type type)
        {
            var old = transform;
            if (old.GetType() == type) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.gameObject = this;
            t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
            t.parentTransform = old.parentTransform;
            if (t.parentTransform != null) t.parentTransform.children[t.parentTransform.children.IndexOf(old)] = t;
            t.children.AddRange(old.children);
            foreach (var c in t.children) c.parentTransform = t;
            components[0] = t;
            transform = t;
            old.destroyed = true;
            return t;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.components.OfType<T>());
            foreach (var c in g.transform.children) Collect(c.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>(bool includeInactive = false) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.components.OfType<T>());
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag == value) return; enabledFlag = value; if (this is MonoBehaviour b) Engine.SyncOne(b); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Returns null silently here; Unity also returns null for an inactive object, but it
            // logs an error.
            if (!gameObject.activeInHierarchy) return null;
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(localRotation) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(local.x, localScale.x), Div(local.y, localScale.y), Div(local.z, localScale.z));
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var oldScene = gameObject.scene;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (p == null) gameObject.ownScene = oldScene;
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.Sync(gameObject);
        }

        public int GetSiblingIndex() => parentTransform == null ? gameObject.scene.GetRootGameObjects().ToList().IndexOf(gameObject) : parentTransform.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // A root transform is left where it is here, while Unity reorders it among its scene's
            // root objects.
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int frame;
        internal double until;
        internal Coroutine waitFor;
    }

    /// <summary>The host's frame driver (host-facing).</summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here, while Unity's frame time varies from frame to
        /// frame.
        /// </summary>
        private const float FrameTime = 1f / 60f;

        /// <summary>One frame of 1/60 s unscaled time.</summary>
        public static void Step()
        {
            Engine.busy++;
            try
            {
                Time.Advance(FrameTime);
                Input.NextFrame();
                // Each frame runs Start, Update, coroutines, LateUpdate, end-of-frame coroutines,
                // then destroys. Unlike Unity, no FixedUpdate message is ever sent.
                foreach (var b in Engine.behaviours.ToArray())
                    if (b.live && !b.started && !b.destroyed) { b.started = true; Engine.Send(b, "Start"); }
                foreach (var b in Engine.behaviours.ToArray())
                    if (b.live && b.started && !b.destroyed) Engine.Send(b, "Update");
                foreach (var c in Engine.coroutines.ToArray())
                    if (!c.done && !c.endOfFrame && c.frame < Time.frameCount && Time.timeD >= c.until && (c.waitFor == null || c.waitFor.done)) Engine.Advance(c);
                foreach (var b in Engine.behaviours.ToArray())
                    if (b.live && b.started && !b.destroyed) Engine.Send(b, "LateUpdate");
                foreach (var c in Engine.coroutines.Where(c => c.endOfFrame && !c.done).ToArray()) Engine.Advance(c);
                Engine.coroutines.RemoveAll(c => c.done);
                foreach (var d in Engine.delayed.Where(d => Time.timeD >= d.at).ToArray()) { Engine.delayed.Remove(d); Engine.Destroy(d.obj, 0); }
                Engine.FlushDestroys();
            }
            finally { Engine.busy--; }
            SceneManager.RunPending();
        }

        /// <summary>Destroys every object without messages and sets the engine back to its start.</summary>
        public static void Reset()
        {
            foreach (var g in Engine.objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.coroutines.Clear();
            Engine.delayed.Clear(); Engine.destroyQueue.Clear();
            Engine.busy = Engine.suspend = 0;
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.HasQuit = false;
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> delayed = new List<(Object, double)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int busy, suspend;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static void SendAll(string message, params object[] args)
        {
            foreach (var b in behaviours.ToArray()) if (b.live && !b.destroyed) Send(b, message, args);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var t = b.GetType();
            if (!messages.TryGetValue((t, message), out var m))
            {
                for (var x = t; m == null && x != typeof(MonoBehaviour); x = x.BaseType)
                    m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length <= args.Length);
                messages[(t, message)] = m;
            }
            if (m == null) return;
            // An exception thrown by a message escapes to the caller here, so inside Step the rest
            // of the frame is skipped. Unity logs the exception and carries on with the next
            // script.
            var result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
            if (result is IEnumerator e) b.StartCoroutine(e);
        }

        /// <summary>Brings the lifecycle of every MonoBehaviour under the object in line with its active and enabled state.</summary>
        internal static void Sync(GameObject go)
        {
            if (suspend > 0 || go.destroyed) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) SyncOne(b);
            foreach (var c in go.transform.children.ToArray()) Sync(c.gameObject);
        }

        internal static void SyncOne(MonoBehaviour b)
        {
            if (suspend > 0 || b.destroyed) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.destroyed) return;
            bool run = b.gameObject.activeInHierarchy && b.enabledFlag;
            if (run && !b.live) { b.live = true; Send(b, "OnEnable"); }
            else if (!run && b.live)
            {
                b.live = false;
                if (!b.gameObject.activeInHierarchy) b.StopAllCoroutines();
                Send(b, "OnDisable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Advance(Coroutine c)
        {
            c.endOfFrame = false; c.until = 0; c.waitFor = null;
            while (!c.done && c.stack.Count > 0)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) break;
                var top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                c.frame = Time.frameCount;
                switch (top.Current)
                {
                    case IEnumerator e: c.stack.Push(e); continue;
                    case WaitForSeconds w: c.until = Time.timeD + w.seconds; return;
                    case WaitForEndOfFrame _: c.endOfFrame = true; return;
                    case Coroutine o: c.waitFor = o; return;
                    default: return;
                }
            }
            c.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) { delayed.Add((obj, Time.timeD + t)); return; }
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
            // Outside a Step, busy is 0, so the object is destroyed before Destroy returns. Unity
            // always waits until after the current update loop.
            if (busy == 0) FlushDestroys();
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                // A Transform given on its own is skipped without a message, while Unity refuses
                // to destroy it and logs an error.
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
                else if (!(obj is Transform)) obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var list = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in list) Stop(b);
            foreach (var b in list) if (b.live) { b.live = false; Send(b, "OnDisable"); }
            foreach (var b in list) if (b.awoken) Send(b, "OnDestroy");
            go.transform.parentTransform?.children.Remove(go.transform);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Stop(b);
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        private static void Stop(MonoBehaviour b) { foreach (var c in coroutines.Where(c => c.owner == b)) c.done = true; }

        internal static T Instantiate<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject go;
            suspend++;
            try
            {
                go = CloneTree(src, map);
                go.name = src.name + "(Clone)";
                foreach (var pair in map.ToList()) if (pair.Key is Component from) CopyComponent(from, (Component)pair.Value, map);
                if (position.HasValue)
                {
                    go.transform.SetParent(parent, false);
                    go.transform.position = position.Value;
                    go.transform.rotation = rotation.Value;
                }
                else if (parent != null) go.transform.SetParent(parent, worldStays);
                else { go.transform.localPosition = src.transform.position; go.transform.localRotation = src.transform.rotation; }
            }
            finally { suspend--; }
            Sync(go);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.transform.GetType(), src.name) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1)) map[c] = go.Attach(c.GetType());
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        private static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform a && to is Transform b) { b.localPosition = a.localPosition; b.localRotation = a.localRotation; b.localScale = a.localScale; }
            if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
            CopyFields(from, to, map);
        }

        /// <summary>Copies the fields Unity would serialize (all fields of engine stand-in types), references inside the clone remapped.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(object) && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked NonSerialized still passes this check and is copied
                    // here, while Unity's clone keeps that field's default value.
                    if (t.Assembly != engineAssembly && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map));
                return list;
            }
            if (type.Assembly == engineAssembly)
            {
                var n = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, n, map);
                return n;
            }
            // Any other reference, such as a Dictionary or an instance of a game class, is shared
            // with the original here. Unity gives the clone a fresh copy of a Serializable class
            // and does not carry a Dictionary over.
            return v;
        }
    }
}
