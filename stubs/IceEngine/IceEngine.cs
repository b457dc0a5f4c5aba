// Stand-in for the in-house IceEngine framework (not the framework itself): the facade and mediators that
// carry notifications, timers, keyed pools, async scene loading, time formatting and an item column.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IceEngine.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
    }

    public interface IMediator
    {
        string MediatorName { get; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
    }

    public interface IFacade
    {
        void RegisterMediator(IMediator mediator);
        void RemoveMediator(string mediatorName);
        void SendNotification(string notificationName, object body = null);
    }
}

namespace IceEngine.Patterns
{
    using IceEngine.Interfaces;

    internal class Notification : INotification
    {
        public Notification(string name, object body) { Name = name; Body = body; }
        public string Name { get; }
        public object Body { get; }
    }

    public abstract class Mediator : IMediator
    {
        public const string NAME = "Mediator";
        protected Mediator(string mediatorName) { MediatorName = mediatorName; }
        public string MediatorName { get; }
        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }
        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
    }

    /// <summary>Registered mediators get the notifications they list, in the order they registered.</summary>
    public class Facade : IFacade
    {
        private static readonly Facade instance = new Facade();
        private readonly List<IMediator> mediators = new List<IMediator>();

        public static Facade Instance { get { return instance; } }

        public void RegisterMediator(IMediator mediator)
        {
            RemoveMediator(mediator.MediatorName);
            mediators.Add(mediator);
            mediator.OnRegister();
        }

        public void RemoveMediator(string mediatorName)
        {
            mediators.RemoveAll(m => m.MediatorName == mediatorName);
        }

        public void SendNotification(string notificationName, object body = null)
        {
            var note = new Notification(notificationName, body);
            foreach (IMediator m in mediators.ToArray())
            {
                if (mediators.Contains(m) && m.ListNotificationInterests().Contains(notificationName))
                    m.HandleNotification(note);
            }
        }
    }
}

namespace IceEngine.Core
{
    public static class IceEngineCore
    {
        /// <summary>Makes sure the framework's own behaviour, which runs its timers, is there and outlives scene loads.</summary>
        public static void InitBehaviour(MonoBehaviour behaviour)
        {
            IceEngine.Utils.IceTimer.Runner(true);
        }
    }
}

namespace IceEngine.Utils
{
    /// <summary>Calls onRepeat every delay seconds, repeat times, then onComplete.</summary>
    public class IceTimer : MonoBehaviour
    {
        private class Entry { public float delay, left; public int repeat; public Action onRepeat, onComplete; }
        private readonly List<Entry> entries = new List<Entry>();
        private static IceTimer kept, scene;

        internal static IceTimer Runner(bool dontDestroyOnLoad)
        {
            IceTimer r = dontDestroyOnLoad ? kept : scene;
            if (r != null) return r;
            r = new GameObject("IceTimer").AddComponent<IceTimer>();
            if (dontDestroyOnLoad) { DontDestroyOnLoad(r); kept = r; } else scene = r;
            return r;
        }

        /// <summary>A timer not kept with dontDestroyOnLoad ends with its scene.</summary>
        public static void Start(float delay, int repeat, Action onRepeat, Action onComplete, bool dontDestroyOnLoad = false)
        {
            Runner(dontDestroyOnLoad).entries.Add(new Entry { delay = delay, left = delay, repeat = repeat, onRepeat = onRepeat, onComplete = onComplete });
        }

        void Update()
        {
            foreach (Entry e in entries.ToArray())
            {
                e.left -= Time.deltaTime;
                if (e.left > 0) continue;
                e.onRepeat?.Invoke();
                e.left += e.delay;
                if (--e.repeat > 0) continue;
                entries.Remove(e);
                e.onComplete?.Invoke();
            }
        }
    }

    /// <summary>Keyed pool: Get hands out a free object or a copy of the key's template.</summary>
    public static class SafeObjPool<T> where T : UnityEngine.Object
    {
        private static readonly Dictionary<int, T> templates = new Dictionary<int, T>();
        private static readonly Dictionary<int, Transform> parents = new Dictionary<int, Transform>();
        private static readonly Dictionary<int, Stack<T>> free = new Dictionary<int, Stack<T>>();

        public static void SetTemplate(int key, T template, Transform parent)
        {
            templates[key] = template;
            parents[key] = parent;
            free[key] = new Stack<T>();
        }

        public static T Get(int key)
        {
            while (free[key].Count > 0)
            {
                T obj = free[key].Pop();
                if (obj != null) return obj;
            }
            T made = UnityEngine.Object.Instantiate(templates[key]);
            Transform t = made is Component c ? c.transform : ((GameObject)(object)made).transform;
            t.parent = parents[key];
            return made;
        }

        public static void Recycle(int key, T obj) { free[key].Push(obj); }

        /// <summary>Destroys the objects waiting in the pool.</summary>
        public static void GC()
        {
            foreach (Stack<T> stack in free.Values)
            {
                foreach (T obj in stack) UnityEngine.Object.Destroy(obj is Component c ? c.gameObject : obj);
                stack.Clear();
            }
        }
    }

    public static class AsyncUtil
    {
        public static AsyncOperation async;
        public static void AsyncLoadLevel(string level) { async = Application.LoadLevelAsync(level); }
    }

    public static class TimeUtil
    {
        /// <summary>mm:ss.cc, e.g. 65432 gives "01:05.43".</summary>
        public static string FormatMilliSecondsToString(int milliSeconds)
        {
            TimeSpan t = TimeSpan.FromMilliseconds(Math.Max(0, milliSeconds));
            return string.Format("{0:00}:{1:00}.{2:00}", (int)t.TotalMinutes, t.Seconds, t.Milliseconds / 10);
        }
    }
}

namespace IceEngine.Extensions
{
    /// <summary>The framework's extension methods; the scripts call none of them.</summary>
    internal static class Extensions { }
}

/// <summary>Lays its children out in a column and lists them.</summary>
public class IceItemContainer : MonoBehaviour
{
    public float cellHeight = 60f;

    public List<Transform> Items
    {
        get { return Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i)).ToList(); }
    }

    public void Reposition()
    {
        List<Transform> items = Items;
        for (int i = 0; i < items.Count; i++) items[i].localPosition = new Vector3(0, -i * cellHeight, 0);
    }
}
