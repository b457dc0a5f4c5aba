// Stand-in for the Unity engine's built-in components (UnityEngine): colliders, renderer bounds, camera,
// legacy animation, sound and particles. They keep time like the engine's and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.localScale)); }
        }
    }

    /// <summary>The mesh is not drawn; size stands for its extent.</summary>
    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.localScale)); } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Player.FindAll<Camera>())
                    if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public AnimationClip(float length, WrapMode wrapMode) { this.length = length; this.wrapMode = wrapMode; }
    }

    /// <summary>Legacy animation: one clip plays at a time; a clip that does not loop stops at its end.</summary>
    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        private AnimationClip playing;
        private float time;

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
        }

        public bool Play(string animation)
        {
            AnimationClip clip = clips.Find(c => c.name == animation);
            if (clip == null) return false;
            if (playing != clip) { playing = clip; time = 0; }
            return true;
        }

        public void Stop(string animation) { if (IsPlaying(animation)) playing = null; }
        public bool IsPlaying(string animation) { return playing != null && playing.name == animation; }
        public bool isPlaying { get { return playing != null; } }

        internal override void Tick(float dt)
        {
            if (playing == null) return;
            time += dt;
            if (playing.wrapMode != WrapMode.Loop && time >= playing.length) playing = null;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank placeholder clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Master volume of all that is heard.</summary>
    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Plays its clip in time; a clip that does not loop stops at its end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing;
        private float time;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; time = 0; }
        public void Stop() { playing = false; }

        internal override void OnLive() { if (playOnAwake) Play(); }

        internal override void Tick(float dt)
        {
            if (!playing) return;
            time += dt * pitch;
            if (!loop && time >= clip.length) playing = false;
        }
    }

    /// <summary>Emits nothing; stops after its duration.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        private float left;

        public void Play() { left = duration; }
        public bool isStopped { get { return left <= 0; } }
        internal override void Tick(float dt) { left -= dt; }
    }
}
