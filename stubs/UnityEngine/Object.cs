// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components, transforms
// and the lifecycle calls (Awake, OnEnable, Start, OnDisable, OnDestroy) the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>Copies a tree as Unity does; references inside it point at the copy's own.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            World.suspended++;
            GameObject copy = World.CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                // Only public, non-readonly fields of script classes are copied. Unity also copies
                // private fields marked SerializeField, which in this copy keep their initial
                // values.
                if (pair.Key is Component from && !(from is Transform))
                    World.CopyFields(from, (Component)pair.Value, map);
            }
            copy.transform.localPosition = source.transform.position;
            World.suspended--;
            World.Refresh(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Destroys at once here, calling OnDisable and OnDestroy now, whereas Unity's Destroy
        /// waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) World.DestroyTree(go);
            else if (obj is Component c) World.DestroyComponent(c);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            // Keeps the whole root of the given object's tree, whereas Unity's DontDestroyOnLoad
            // works only on root objects.
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in World.all.ToArray())
            {
                if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy && World.InScene(c.gameObject))
                    return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep;
        private bool _active = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            World.roots.Add(transform);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }
        public bool active { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            World.Refresh(this);
        }

        public void SetActiveRecursively(bool value)
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            World.all.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            World.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Components of this object and its children, active objects only.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found) where T : class
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }

        /// <summary>Calls the named method, with 0 or 1 parameter, on every script of an active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = World.Method(mb.GetType(), methodName);
                // A method no script has is skipped silently here, whereas Unity's SendMessage
                // logs an error for it by default.
                if (m == null) continue;
                World.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        /// <summary>"/A/B" from a root, "A/B" anywhere; active objects only.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (Transform root in World.roots.ToArray())
            {
                if (!World.InScene(root.gameObject)) continue;
                Transform t = path.StartsWith("/") ? FromRoot(root, parts) : Anywhere(root, parts);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        private static Transform FromRoot(Transform t, string[] parts)
        {
            if (t.name != parts[0] || !t.gameObject.activeSelf) return null;
            for (int i = 1; i < parts.Length && t != null; i++)
                t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
            return t;
        }

        private static Transform Anywhere(Transform t, string[] parts)
        {
            if (!t.gameObject.activeSelf) return null;
            if (t.name == parts[parts.Length - 1])
            {
                Transform up = t.parent;
                int i = parts.Length - 2;
                while (i >= 0 && up != null && up.name == parts[i]) { up = up.parent; i--; }
                if (i < 0) return t;
            }
            foreach (Transform child in t.children)
            {
                Transform found = Anywhere(child, parts);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }

        /// <summary>Engine-side work a component does once it is live (sound on awake).</summary>
        internal virtual void OnLive() { }
        /// <summary>Engine-side work each frame (animation, sound and particle time).</summary>
        internal virtual void Tick(float dt) { }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                World.RefreshComponent(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private class Call { public string method; public float at, repeat; }
        private readonly List<Call> invokes = new List<Call>();

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Call { method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        internal void RunInvokes()
        {
            foreach (Call call in invokes.ToArray())
            {
                if (call.at > Time.time + 1e-4f) continue;
                call.at += call.repeat;
                World.Invoke(this, World.Method(GetType(), call.method), null);
            }
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        private Vector3 _euler;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Adds only the parent's world position and ignores the parent's rotation and scale,
            // which Unity applies to a child's local position.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return _euler; }
            set { _euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        /// <summary>
        /// eulerAngles and localEulerAngles are the same value here, so a child's angles leave out
        /// its parent's rotation, which Unity's eulerAngles includes.
        /// </summary>
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

        private static float Wrap(float a)
        {
            a %= 360f;
            return a < 0 ? a + 360f : a;
        }

        /// <summary>Setting the parent keeps the world position, as Unity's does.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value) return;
                Vector3 world = position;
                if (_parent != null) _parent.children.Remove(this); else World.roots.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this); else World.roots.Add(this);
                position = world;
                World.Refresh(gameObject);
            }
        }

        internal void SetParentLocal(Transform p)
        {
            World.roots.Remove(this);
            _parent = p;
            p.children.Add(this);
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name or path, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// Adds the angles axis by axis. Unity composes rotations instead, so the results differ
        /// once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles = _euler + eulers; }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : Quaternion.Euler(_euler) * translation;
        }
    }
}
