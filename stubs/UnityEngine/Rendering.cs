// Part of the plain stand-in for the Unity engine: renderers, canvas, particles, animation and audio state (getters return what was set).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set => shared = new[] { value };
        }

        // Like Unity, the first read makes this renderer its own copy of a shared material.
        public Material material
        {
            get
            {
                if (shared.Length == 0) shared = new Material[1];
                return shared[0] = Own(shared[0]);
            }
            set
            {
                if (value != null && value.owner == null) value.owner = this;
                sharedMaterial = value;
            }
        }

        public Material[] materials
        {
            get
            {
                if (shared.Length == 0) shared = new Material[1];
                for (int i = 0; i < shared.Length; i++) shared[i] = Own(shared[i]);
                return (Material[])shared.Clone();
            }
            set => shared = (Material[])value.Clone();
        }

        Material Own(Material m)
        {
            if (m != null && m.owner == this) return m;
            Material copy = m == null ? new Material() : new Material(m) { name = m.name + " (Instance)" };
            copy.owner = this;
            return copy;
        }

        /// <summary>
        /// Every renderer but a SpriteRenderer gives a zero-size box at its transform position in
        /// this stub, unlike Unity, which bounds the drawn geometry.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Vector3 WorldScale()
        {
            Vector3 s = Vector3.one;
            for (Transform t = transform; t != null; t = t.parent)
                s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
            return s;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Rotation is ignored here, unlike Unity, whose world bounds enclose the rotated sprite.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds local = sprite.bounds;
                Vector3 s = WorldScale();
                Vector3 c = local.center, size = local.size;
                return new Bounds(transform.position + new Vector3(c.x * s.x, c.y * s.y, c.z * s.z),
                    new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;

        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;

        /// <summary>
        /// Play only sets the flag in this stub and isPlaying stays true until Stop, unlike Unity,
        /// which simulates particles and stops a non-looping system after its duration.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;

        public int shortNameHash => hash;
        public float normalizedTime => time;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
    }

    public struct AnimatorClipInfo
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        AnimatorStateInfo state;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name) => (int)Crc32.Compute(System.Text.Encoding.UTF8.GetBytes(name));

        /// <summary>
        /// A trigger stays set until ResetTrigger in this stub, unlike Unity, where a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            state = new AnimatorStateInfo { hash = stateNameHash, time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime };

        /// <summary>
        /// The layer index is ignored and the state never advances in this stub, unlike Unity,
        /// where normalizedTime grows as the state plays.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        // The last effect played, for tests to tell which one a game chose.
        public AudioClip lastOneShot { get; private set; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        /// <summary>
        /// This overload neither plays nor records the clip, so lastOneShot keeps its earlier
        /// value.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] keyframes;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public Keyframe[] keys
        {
            get => (Keyframe[])keyframes.Clone();
            set
            {
                keyframes = (Keyframe[])(value ?? new Keyframe[0]).Clone();
                Array.Sort(keyframes, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length => keyframes.Length;

        // Cubic Hermite between neighbouring keys (out tangent of the left, in tangent of the right), clamped outside.
        public float Evaluate(float time)
        {
            int n = keyframes.Length;
            if (n == 0) return 0f;
            if (time <= keyframes[0].time) return keyframes[0].value;
            if (time >= keyframes[n - 1].time) return keyframes[n - 1].value;
            int i = 0;
            while (time > keyframes[i + 1].time) i++;
            Keyframe k0 = keyframes[i], k1 = keyframes[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
                + (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
        }
    }
}
