// Stand-in for the Unity engine's player loop (not Unity itself): the one static world the scenes live in,
// the frame loop, trigger contacts, scene loading, and Player, the few calls the host program makes to run it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Component> all = new List<Component>();
        internal static int suspended;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static bool InScene(GameObject go)
        {
            return !go.destroyed && !go.transform.root.gameObject.asset;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Like Unity, an exception in a script is logged and the loop goes on.</summary>
        internal static void Invoke(Component target, MethodInfo m, object[] args)
        {
            if (m == null || target.destroyed) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }

        private static void Call(Component c, string name, params object[] args)
        {
            if (c is MonoBehaviour) Invoke(c, Method(c.GetType(), name), args.Length == 0 ? null : args);
        }

        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || !InScene(go)) return;
            foreach (Component c in go.components.ToArray()) RefreshComponent(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshComponent(Component c)
        {
            GameObject go = c.gameObject;
            if (suspended > 0 || c.destroyed || !InScene(go)) return;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool should = !c.destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
            if (should && !c.live)
            {
                c.live = true;
                c.OnLive();
                Call(c, "OnEnable");
            }
            else if (!should && c.live)
            {
                c.live = false;
                Call(c, "OnDisable");
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            Transform t = go.transform;
            if (t.parent != null) t.parent.children.Remove(t); else roots.Remove(t);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.live) { c.live = false; Call(c, "OnDisable"); }
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            all.Remove(c);
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            if (!source.activeSelf) copy.SetActive(false);
            if (parent != null) copy.transform.SetParentLocal(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies the serialized (public) fields a script declares, as Unity's Instantiate does.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mine) ? mine : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Namespace == "UnityEngine")) return v;
            if (v is Array array)
            {
                Array made = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) made.SetValue(CopyValue(array.GetValue(i), map), i);
                return made;
            }
            if (v is IList list && t.IsGenericType)
            {
                var made = (IList)Activator.CreateInstance(t);
                foreach (object item in list) made.Add(CopyValue(item, map));
                return made;
            }
            if (t.IsValueType || t.IsSerializable)
            {
                object made = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                // Every field of a nested value is copied, private and NonSerialized ones too,
                // whereas Unity copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(made, CopyValue(f.GetValue(v), map));
                return made;
            }
            // Other objects, such as instances of classes not marked Serializable, are shared with
            // the copy here. Unity does not serialize such fields, so its copy never holds the
            // original's instance.
            return v;
        }

        internal static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Component[] comps = all.ToArray();
            foreach (Component c in comps) if (c.live && !c.started && c is MonoBehaviour) Start(c);
            // FixedUpdate runs exactly once per frame here, since deltaTime equals fixedDeltaTime,
            // whereas Unity runs it zero or more times per frame depending on elapsed time. This
            // loop does not call LateUpdate.
            foreach (Component c in comps) if (c.live && c is MonoBehaviour) { Start(c); Call(c, "FixedUpdate"); }
            Contacts();
            foreach (Component c in all.ToArray()) if (c.live && c is MonoBehaviour) { Start(c); Call(c, "Update"); }
            foreach (Component c in all.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed && c.gameObject.activeInHierarchy) mb.RunInvokes();
                if (c.live) c.Tick(Time.deltaTime);
            }
            Input.EndFrame();
            Application.Loading();
        }

        private static void Start(Component c)
        {
            if (c.started) return;
            c.started = true;
            Call(c, "Start");
        }

        /// <summary>Boxes (position + center, size x localScale) that begin to overlap, one a trigger, call OnTriggerEnter on both.</summary>
        private static void Contacts()
        {
            // Unlike Unity, no Rigidbody is needed for a trigger contact, and only OnTriggerEnter
            // is sent. Staying in contact or leaving it calls nothing.
            Collider[] cols = all.OfType<Collider>().Where(c => c.live && c.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in cols)
            {
                if (!a.isTrigger) continue;
                foreach (Collider b in cols)
                {
                    if (a == b || a.gameObject == b.gameObject || (b.isTrigger && b.id < a.id)) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            }
            touching = now;
        }

        private static void Enter(Collider self, Collider other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Invoke(mb, Method(mb.GetType(), "OnTriggerEnter"), new object[] { other });
        }

        internal static void Load(string name)
        {
            // An unknown scene name throws KeyNotFoundException here, whereas Unity logs an error
            // that the scene cannot be loaded.
            Action build = Player.scenes[name];
            Application.loadedLevelName = name;
            foreach (Transform root in roots.ToArray())
                if (!root.gameObject.keep) DestroyTree(root.gameObject);
            suspended++;
            build();
            suspended--;
            foreach (Transform root in roots.ToArray()) Refresh(root.gameObject);
        }
    }

    /// <summary>What the host program (the example) calls to play the part of the Unity player.</summary>
    public static class Player
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Where Debug output goes.</summary>
        public static TextWriter Log = Console.Out;

        /// <summary>Layer names as the project's settings give them; 0-7 are Unity's own.</summary>
        public static readonly string[] Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        /// <summary>A fresh start of the player: an empty world, time at zero, PlayerPrefs read from dataPath.</summary>
        public static void Reset(string dataPath)
        {
            foreach (Transform root in World.roots.ToArray()) World.DestroyTree(root.gameObject);
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            Application.pending = null;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Reload();
        }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name) { World.Load(name); }

        /// <summary>Makes a tree a prefab asset: out of the scene, no lifecycle calls, not found by Find.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.asset = true;
            World.roots.Remove(go.transform);
            return go;
        }

        public static IEnumerable<Transform> Roots { get { return World.roots.Where(r => World.InScene(r.gameObject)).ToArray(); } }

        public static IEnumerable<T> FindAll<T>() where T : Component
        {
            return World.all.OfType<T>().Where(c => c.live).ToArray();
        }

        public static void Frame() { World.Frame(); }

        public static void Touch(TouchPhase phase, Vector2 delta) { Input.SetTouch(phase, delta); }
        public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0, 0); }
        public static void Key(KeyCode key) { Input.keys.Add(key); }
    }
}
