// Stand-in for the GoKit tween library (not GoKit itself): tweens that move a property of their target over
// time with an ease, then call their handlers; a runner that outlives scene loads ticks them every frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, CubicIn, CubicOut, BackOut, BounceOut }

public enum GoShakeType { Position }

public class GoTweenConfig
{
    internal readonly List<Action<GoTween, float>> props = new List<Action<GoTween, float>>();
    internal readonly List<Action<GoTween>> starts = new List<Action<GoTween>>();
    internal GoEaseType ease = GoEaseType.Linear;
    internal Action<AbstractGoTween> complete;

    private GoTweenConfig Vector(Func<Transform, Vector3> get, Action<Transform, Vector3> set, Vector3 end)
    {
        Vector3 from = default;
        starts.Add(t => from = get((Transform)t.target));
        props.Add((t, e) => set((Transform)t.target, from + (end - from) * e));
        return this;
    }

    public GoTweenConfig position(Vector3 endValue) { return Vector(t => t.position, (t, v) => t.position = v, endValue); }
    public GoTweenConfig localPosition(Vector3 endValue) { return Vector(t => t.localPosition, (t, v) => t.localPosition = v, endValue); }
    public GoTweenConfig scale(float endValue) { return Vector(t => t.localScale, (t, v) => t.localScale = v, Vector3.one * endValue); }

    /// <summary>A float field or property of the target, found by name.</summary>
    public GoTweenConfig floatProp(string propertyName, float endValue)
    {
        float from = 0;
        starts.Add(t => from = Convert.ToSingle(Member(t.target, propertyName, null)));
        props.Add((t, e) => Member(t.target, propertyName, from + (endValue - from) * e));
        return this;
    }

    private static object Member(object target, string name, object set)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = target.GetType().GetField(name, flags);
        PropertyInfo p = target.GetType().GetProperty(name, flags);
        if (set != null) { if (f != null) f.SetValue(target, set); else p.SetValue(target, set); }
        return f != null ? f.GetValue(target) : p.GetValue(target);
    }

    /// <summary>Random offsets within magnitude, fading out; the start position is restored at the end.</summary>
    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
    {
        // This stub ignores frameMod and useLocalProperties and shakes localPosition on every
        // tick, unlike GoKit, where frameMod limits shaking to every nth frame and
        // useLocalProperties chooses local or world position.
        Vector3 from = default;
        starts.Add(t => from = ((Transform)t.target).localPosition);
        props.Add((t, e) =>
        {
            float left = 1 - e;
            Vector3 offset = new Vector3(UnityEngine.Random.Range(-1f, 1f) * shakeMagnitude.x, UnityEngine.Random.Range(-1f, 1f) * shakeMagnitude.y,
                UnityEngine.Random.Range(-1f, 1f) * shakeMagnitude.z);
            ((Transform)t.target).localPosition = from + offset * left;
        });
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType) { ease = easeType; return this; }
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { complete = onComplete; return this; }
}

public abstract class AbstractGoTween
{
    internal Action<AbstractGoTween> onComplete;
    public void setOnCompleteHandler(Action<AbstractGoTween> handler) { onComplete = handler; }
}

public class GoTween : AbstractGoTween
{
    public readonly object target;
    internal readonly float duration;
    internal readonly GoTweenConfig config;
    internal float elapsed;
    internal bool started;

    internal GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    /// <summary>Moves on by dt; true once it has finished and called its handlers.</summary>
    internal bool Tick(float dt)
    {
        if (!started)
        {
            started = true;
            foreach (var s in config.starts) s(this);
        }
        elapsed += dt;
        float t = duration <= 0 ? 1 : Math.Min(1f, elapsed / duration);
        float e = t >= 1 ? 1 : Ease(config.ease, t);
        foreach (var p in config.props) p(this, e);
        if (t < 1) return false;
        config.complete?.Invoke(this);
        onComplete?.Invoke(this);
        return true;
    }

    private static float Ease(GoEaseType type, float t)
    {
        switch (type)
        {
            case GoEaseType.CubicIn: return t * t * t;
            case GoEaseType.CubicOut: return 1 - (1 - t) * (1 - t) * (1 - t);
            case GoEaseType.BackOut:
                const float s = 1.70158f;
                float u = t - 1;
                return u * u * ((s + 1) * u + s) + 1;
            case GoEaseType.BounceOut:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}

public static class Go
{
    private static GoRunner runner;

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        if (runner == null)
        {
            runner = new GameObject("GoKit").AddComponent<GoRunner>();
            UnityEngine.Object.DontDestroyOnLoad(runner);
        }
        var tween = new GoTween(target, duration, config);
        runner.tweens.Add(tween);
        return tween;
    }

    public static void killAllTweensWithTarget(object target)
    {
        if (runner != null) runner.tweens.RemoveAll(t => ReferenceEquals(t.target, target));
    }
}

/// <summary>Ticks the tweens each frame; a destroyed target's tweens are dropped.</summary>
public class GoRunner : MonoBehaviour
{
    internal readonly List<GoTween> tweens = new List<GoTween>();

    void Update()
    {
        foreach (GoTween t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if ((t.target is UnityEngine.Object o && o == null) || t.Tick(Time.deltaTime)) tweens.Remove(t);
        }
    }
}
