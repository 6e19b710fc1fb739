// A stand-in for the Unity engine's components and assets, not the engine: plain values kept, nothing drawn or heard.
// A sound or a video that plays becomes an output line; art, sound and video are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound: " + (clip ? clip.name : gameObject.name));
        }

        public void Pause() => isPlaying = false;
        /// <summary>
        /// volumeScale is ignored here, while Unity scales the shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Engine.Print("sound: " + clip.name);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic view: (0, 0) is the lower left corner, (1, 1) the upper right.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // The camera's rotation and projection are not read: every camera is treated as
            // orthographic and facing +z, unlike Unity, which applies both.
            var p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2 * orthographicSize, p.z + position.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public bool isPlaying;
        public EmissionModule emission => new EmissionModule { system = this };
        public void Play() => isPlaying = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { set => system.emissionRate = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) => this.constant = constant;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public override string ToString() => "offset " + mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    // Keeps bool parameters. A state given by AddState is entered a short transition after its bool turns on and
    // left when it turns off.
    public class Animator : Behaviour
    {
        public string state = "";
        public Dictionary<string, float> bools = new Dictionary<string, float>();
        readonly List<(string name, string flag, float length)> states = new List<(string, string, float)>();
        string flag;
        float length, entered;

        public void AddState(string name, string flag, float length) => states.Add((name, flag, length));

        public void SetBool(string name, bool value)
        {
            if (!value) bools.Remove(name);
            else if (!bools.ContainsKey(name)) bools[name] = Time.time;
        }

        /// <summary>
        /// layerIndex is ignored here; Unity reports the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, (Time.time - entered) / length);

        internal void Step()
        {
            if (state != "" && !bools.ContainsKey(flag)) state = "";
            if (state != "") return;
            foreach (var s in states)
                if (bools.TryGetValue(s.flag, out var since) && Time.time - since >= 0.2f)
                {
                    (state, flag, length) = s;
                    entered = Time.time;
                    return;
                }
        }

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, float>(bools);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        public readonly float normalizedTime;

        public AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name) => name == this.name;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class CanvasRenderer
    {
        float from = 1, to = 1, start, duration;

        public void SetAlpha(float alpha)
        {
            from = to = alpha;
            duration = 0;
        }

        public float GetAlpha() => duration <= 0 ? to : from + (to - from) * Math.Min(1, (Time.time - start) / duration);

        internal void Fade(float alpha, float duration)
        {
            from = GetAlpha();
            to = alpha;
            start = Time.time;
            this.duration = duration;
        }

        public override string ToString() => "alpha " + Mathf.Text(GetAlpha());
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite, overrideSprite;
        public CanvasRenderer canvasRenderer = new CanvasRenderer();
        /// <summary>
        /// ignoreTimeScale is dropped: the fade always follows scaled game time, whereas Unity uses
        /// unscaled time when it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick { get; set; }
        public Image image => GetComponent<Image>();

        // A press clicks only when the button and every CanvasGroup above it are interactable.
        public void Press()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable) return;
            if (interactable) onClick();
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip }

    public enum VideoAudioOutputMode { AudioSource }

    public class VideoClip : Object
    {
        public double length;
        public float prepareTime; // stand-in only: the game seconds that Prepare takes
    }

    // Prepare makes it prepared, with its texture, after the clip's prepareTime; Play plays the clip
    // for its length in game time.
    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public VideoClip clip;
        Texture frame;
        float end, ready = float.MaxValue;

        public bool isPrepared => Time.time >= ready;
        public Texture texture => isPrepared ? frame : null;
        public bool isPlaying => Time.time < end;
        /// <summary>
        /// Both do nothing in this stub; Unity routes the clip's audio through them.
        /// </summary>
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare()
        {
            ready = Time.time + clip.prepareTime;
            frame = new Texture { name = clip.name };
        }

        /// <summary>
        /// Play leaves isPrepared and texture as they were, while Unity prepares the clip first
        /// when it is not yet prepared.
        /// </summary>
        public void Play()
        {
            end = Time.time + (float)clip.length;
            Engine.Print("video: " + clip.name);
        }
    }
}
