// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform) and the lifecycle messages the engine sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static int _nextId;
        private static readonly Dictionary<(Type, string), (MethodInfo Method, bool HasArg)> Methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
        private static readonly Dictionary<Type, List<FieldInfo>> Fields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>Live GameObjects in creation order.</summary>
        internal static readonly List<GameObject> All = new List<GameObject>();
        private static readonly List<Object> Pending = new List<Object>();
        /// <summary>Set while a scene builder runs: no Awake/OnEnable until it returns.</summary>
        internal static bool _building;

        internal int _id = ++_nextId;
        internal bool _destroyed;
        internal string _name;

        public string name
        {
            get => this is Component c ? c._go._name : _name;
            set { if (this is Component c) c._go._name = value; else _name = value; }
        }

        public int GetInstanceID() => _id;

        private static bool Dead(Object o) => o is null || o._destroyed;
        public static implicit operator bool(Object obj) => !Dead(obj);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, position, rotation);
        public static void Destroy(Object obj) => Pending.Add(obj);
        /// <summary>
        /// For a GameObject below a parent, this stub walks up and marks the root to be kept.
        /// Unity's DontDestroyOnLoad instead works only for root GameObjects or components on them,
        /// and otherwise just logs a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target)._go).transform;
            while (t._parent is object) t = t._parent;
            t._go._keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var g in All)
                if (g.activeInHierarchy)
                    foreach (var c in g._components)
                        if (c is T t) list.Add(t);
            return list.ToArray();
        }

        private static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var go = original as GameObject ?? (original as Component)._go;
            var map = new Dictionary<Object, Object>();
            CloneTree(go, map);
            foreach (var o in map.Values) Fix(o, map);
            var root = (GameObject)map[go];
            root._name += "(Clone)";
            var t = root.transform;
            t._parent = null;
            if (parent is null && position is null)
            {
                position = go.transform.position;
                rotation = go.transform.rotation;
            }
            t.Move(parent, false);
            if (position is Vector3 p)
            {
                t.position = p;
                t.rotation = rotation;
            }
            Refresh(root);
            return (T)map[original];
        }

        private static void CloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            All.Add((GameObject)Add(g));
            foreach (var c in g._components)
            {
                var clone = (Component)Add(c);
                clone._awoken = clone._on = clone._started = false;
            }
            foreach (var child in g.transform._children) CloneTree(child._go, map);

            Object Add(Object o)
            {
                var clone = (Object)o.MemberwiseClone();
                clone._id = ++_nextId;
                return map[o] = clone;
            }
        }

        /// <summary>Re-points the clone's references into the original tree; lists, arrays and plain UnityEngine objects are copied.</summary>
        private static void Fix(object o, Dictionary<Object, Object> map)
        {
            var type = o.GetType();
            if (!Fields.TryGetValue(type, out var fields))
            {
                Fields[type] = fields = new List<FieldInfo>();
                for (var t = type; t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(Flags))
                        if (!f.FieldType.IsValueType) fields.Add(f);
            }
            foreach (var f in fields)
            {
                var v = f.GetValue(o);
                var n = Copy(v, map);
                if (!ReferenceEquals(v, n)) f.SetValue(o, n);
            }
            if (o is GameObject g) g._keep = false;
        }

        private static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                case Coroutine:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                case Delegate d:
                    return d.Target is Object t && map.TryGetValue(t, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                case Array a:
                    a = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i), map), i);
                    return a;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Copy(e, map));
                    return list;
            }
            var type = v.GetType();
            if (type.IsValueType || type.Namespace?.StartsWith("UnityEngine") != true) return v;
            v = CloneMethod.Invoke(v, null);
            Fix(v, map);
            return v;
        }

        /// <summary>Calls the script method of that name (any access, most-derived first), if the component has one.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!Methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m.Method == null && t != null; t = t.BaseType)
                    m.Method = Array.Find(t.GetMethods(Flags), x => x.Name == name && x.GetParameters().Length <= 1);
                m.HasArg = m.Method?.GetParameters().Length == 1;
                Methods[(type, name)] = m;
            }
            m.Method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.HasArg ? new[] { arg } : null, null);
        }

        /// <summary>Brings the component's messages up to date: Awake once active, OnEnable/OnDisable on changes.</summary>
        internal static void Sync(Component c)
        {
            if (_building || c._destroyed) return;
            if (!c._awoken && c._go.activeInHierarchy)
            {
                c._awoken = true;
                Call(c, "Awake");
            }
            var active = c._go.activeInHierarchy;
            var on = active && (!(c is Behaviour b) || b._enabled);
            if (on != c._on)
            {
                c._on = on;
                Call(c, on ? "OnEnable" : "OnDisable");
            }
            if (!active && c is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal static void Refresh(GameObject g)
        {
            if (_building) return;
            foreach (var c in g._components.ToArray()) Sync(c);
            foreach (var t in g.transform._children.ToArray()) Refresh(t._go);
        }

        /// <summary>Every component of every live object, as a snapshot.</summary>
        internal static List<Component> Components()
        {
            var list = new List<Component>();
            foreach (var g in All) list.AddRange(g._components);
            return list;
        }

        /// <summary>Sends a per-frame message to the enabled, started components.</summary>
        internal static void Message(string name)
        {
            foreach (var c in Components())
                if (c._on && c._started) Call(c, name);
        }

        internal static void Flush()
        {
            while (Pending.Count > 0)
            {
                var pending = Pending.ToArray();
                Pending.Clear();
                foreach (var o in pending) Kill(o);
            }
        }

        internal static void Kill(Object o)
        {
            if (Dead(o)) return;
            if (o is GameObject g)
            {
                KillTree(g);
                g.transform._parent?._children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c._go._components.Remove(c);
                End(c);
            }
            o._destroyed = true;
        }

        private static void KillTree(GameObject g)
        {
            foreach (var c in g._components.ToArray()) End(c);
            foreach (var t in g.transform._children.ToArray()) KillTree(t._go);
            g._destroyed = true;
            All.Remove(g);
        }

        private static void End(Component c)
        {
            if (c._on)
            {
                c._on = false;
                Call(c, "OnDisable");
            }
            if (c._awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour m) m.StopAllCoroutines();
            c._destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _keep;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            _name = name;
            _components.Add(new Transform { _go = this });
            All.Add(this);
        }

        public Transform transform => (Transform)_components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform._parent is null || transform._parent._go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Refresh(this);
        }

        /// <summary>Adding a RectTransform replaces the object's plain Transform (parent and children kept).</summary>
        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c._go = this;
            if (c is Transform t)
            {
                var old = transform;
                t._pos = old._pos;
                t._rot = old._rot;
                t._scale = old._scale;
                t._parent = old._parent;
                t._children = old._children;
                foreach (var child in t._children) child._parent = t;
                if (t._parent is object) t._parent._children[t._parent._children.IndexOf(old)] = t;
                _components[0] = t;
                old._destroyed = true;
                return c;
            }
            _components.Add(c);
            Sync(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in _components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>Self and descendants, depth first, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (var child in transform._children) child._go.Collect(list);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is object; t = t._parent)
                if (t._go.GetComponent<T>() is T c) return c;
            return default;
        }

        /// <summary>Calls the method of that name on every component of this object that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            // When no component has the method, this stub does nothing. Unity's SendMessage logs
            // an error in that case, because its default option requires a receiver.
            foreach (var c in _components.ToArray()) Call(c, methodName, value);
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name) => All.Find(g => g._name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject _go;
        internal bool _awoken, _on, _started;

        public Transform transform => _go.transform;
        public GameObject gameObject => _go;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Sync(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly List<Coroutine> Running = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = this };
            co.Stack.Push(routine);
            Running.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Running)
                if (co.Owner == this) co.Done = true;
        }

        /// <summary>Resumes the coroutines that waited for this frame (after Update).</summary>
        internal static void Resume()
        {
            foreach (var co in Running.ToArray())
                if (!co.Done && co.Frame != EngineLoop._frame && Time._time >= co.Wake - 1e-5) co.Step();
            Running.RemoveAll(co => co.Done);
        }
    }

    /// <summary>2D transform: rotation is about z only.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 _pos, _scale = Vector3.one;
        internal Quaternion _rot = Quaternion.identity;
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Vector3 position
        {
            get => _parent is null ? _pos : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _pos);
            set => _pos = _parent is null ? value : Div(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
        }

        public Vector3 localPosition { get => _pos; set => _pos = value; }

        public Quaternion rotation
        {
            get => _parent is null ? _rot : _parent.rotation * _rot;
            set => _rot = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Quaternion localRotation { get => _rot; set => _rot = value; }
        public Vector3 localScale { get => _scale; set => _scale = value; }
        public Vector3 lossyScale => _parent is null ? _scale : Vector3.Scale(_parent.lossyScale, _scale);
        /// <summary>Setting it keeps the world position, rotation and scale, as Unity does.</summary>
        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Vector3 right => rotation * Vector3.right;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Move(parent, worldPositionStays);
            Refresh(_go);
        }

        internal void Move(Transform parent, bool worldPositionStays)
        {
            Vector3 position = this.position, scale = lossyScale;
            var rotation = this.rotation;
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
            if (!worldPositionStays) return;
            this.position = position;
            this.rotation = rotation;
            _scale = parent is null ? scale : Div(scale, parent.lossyScale);
        }

        public void Rotate(Vector3 eulers) => _rot = _rot * Quaternion.Euler(0, 0, eulers.z);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();

        private static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal double Wake;
        internal int Frame;
        internal bool Done;

        /// <summary>Runs the routine (nested ones first) until its next yield.</summary>
        internal void Step()
        {
            Frame = EngineLoop._frame;
            while (!Done)
            {
                var e = Stack.Peek();
                if (!e.MoveNext())
                {
                    Stack.Pop();
                    Done = Stack.Count == 0;
                }
                else if (e.Current is IEnumerator nested)
                {
                    Stack.Push(nested);
                }
                else
                {
                    // Any other yielded value resumes after one frame here, including a Coroutine.
                    // Unity waits for a yielded Coroutine to finish before resuming.
                    Wake = e.Current is WaitForSeconds w ? Time._time + w.Seconds : 0;
                    return;
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped. Unity's HeaderAttribute keeps it in a public header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, and AddComponent adds nothing for it. Unity adds the
        /// required components when a component carrying this attribute is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
