// Stand-in for the Unity engine's application services (UnityEngine): scene loading, saved preferences,
// input set by the host for one frame, layers, resources and the debug log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
    }

    public static class Application
    {
        internal static AsyncOperation pending;
        public static int targetFrameRate;
        public static string persistentDataPath { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads over a few frames; then every object not kept with DontDestroyOnLoad is destroyed and the scene built.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            pending = new AsyncOperation { scene = name };
            return pending;
        }

        /// <summary>
        /// Runs once at the end of each frame. Progress gains 0.1 per frame, so the scene is built
        /// after about nine frames, not when a load in the background ends as in Unity.
        /// </summary>
        internal static void Loading()
        {
            if (pending == null) return;
            pending.progress = Math.Min(0.9f, pending.progress + 0.1f);
            if (pending.progress < 0.9f) return;
            AsyncOperation op = pending;
            pending = null;
            World.Load(op.scene);
            op.progress = 1f;
        }

        /// <summary>
        /// Only logs the address here, whereas Unity opens it in a browser or another app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            PlayerPrefs.Save();
        }
    }

    /// <summary>Values kept in one file under Application.persistentDataPath, written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278 }

    /// <summary>Touches, tilt and keys as the host set them; a touch's Began, Moved and Ended last one frame.</summary>
    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool mouseDown, held;
        public static Vector3 acceleration { get; internal set; }

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>
        /// Only one touch is kept here, always at index 0 and without a position, whereas Unity
        /// reports each finger as its own touch.
        /// </summary>
        internal static void SetTouch(TouchPhase phase, Vector2 delta)
        {
            var t = new Touch { phase = phase, deltaPosition = delta };
            if (touches.Count == 0) touches.Add(t); else touches[0] = t;
            if (phase == TouchPhase.Began) mouseDown = held = true;
            if (phase == TouchPhase.Ended) held = false;
        }

        internal static void EndFrame()
        {
            for (int i = touches.Count - 1; i >= 0; i--)
            {
                if (touches[i].phase == TouchPhase.Ended || !held) touches.RemoveAt(i);
                else touches[i] = new Touch { phase = TouchPhase.Stationary };
            }
            keys.Clear();
            mouseDown = false;
        }

        internal static void Clear()
        {
            touches.Clear();
            keys.Clear();
            held = false;
            acceleration = Vector3.zero;
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return Array.IndexOf(Player.Layers, layerName); }
    }

    public static class Resources
    {
        /// <summary>A prefab asset by name.</summary>
        public static Object Load(string path)
        {
            // Finds a tree made with Player.Asset whose root has this name, not an asset by its
            // path under a Resources folder as in Unity.
            return World.all.Select(c => c.gameObject).FirstOrDefault(g => g.asset && g.name == path);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Log.WriteLine(message); }
        public static void LogError(object message) { Player.Log.WriteLine("[error] " + message); }
    }
}
