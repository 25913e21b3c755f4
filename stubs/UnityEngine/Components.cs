// Stand-in for UnityEngine (the Unity engine): renderers, colliders, Animator, ParticleSystem, audio, Camera and assets.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text; }
        public string text => m_Text;
        public override string ToString() => m_Text;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
    }

    // The engine hits colliders under the pointer for OnMouse* (Engine.Frame).
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }
    // Rays go along z from the camera: the nearest enabled BoxCollider whose rect holds the ray's x, y.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var c = Engine.Hit(ray.origin, false) as Collider;
            hitInfo = new RaycastHit { collider = c };
            return c != null;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }

    // Parameters are kept as values; there are no animation clips.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Nothing ever consumes a trigger here, so it stays set; Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        /// <summary>
        /// isPlaying stays true until Stop, even where Unity's non-looping system would finish by
        /// itself.
        /// </summary>
        public bool isPlaying => playing;
        public void Play(bool withChildren = true) => playing = true;
        public void Stop(bool withChildren = true) => playing = false;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    // Playing prints "[sound] <clip>" when it would be heard; it plays for the clip's length (unscaled time).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;
        bool playing;
        double endAt;
        /// <summary>
        /// AudioListener.pause is ignored here; in Unity it pauses every source that lacks
        /// ignoreListenerPause.
        /// </summary>
        public bool isPlaying => playing && (loop || Time.unscaledTime < endAt);
        public float time;
        public bool ignoreListenerPause;

        static void Sound(AudioClip c, float v, bool mute)
        {
            if (!mute && v > 0 && AudioListener.volume > 0) Console.WriteLine("[sound] " + c.name);
        }
        public void Play()
        {
            if (clip == null) return;
            playing = true;
            endAt = Time.unscaledTime + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            Sound(clip, volume, mute);
        }
        public void Stop() => playing = false;
        internal override void OnLive() { if (playOnAwake && !playing) Play(); }
    }

    // Orthographic, 100 px per unit on an 800 x 1280 screen; Engine uses Camera.main for pointer hits.
    public class Camera : Behaviour
    {
        public float orthographicSize = 6.4f;

        public static Camera main
        {
            get
            {
                foreach (var b in Engine.behaviours) if (b is Camera c && !c.m_Destroyed && c.isActiveAndEnabled) return c;
                // Any live camera counts, untagged too, and with none a hidden default one is
                // made; Unity returns null.
                return Engine.DefaultCamera();
            }
        }
        float Upp => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            // The result keeps p.z as its z; Unity's places the point p.z units in front of the
            // camera.
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Upp, c.y + (p.y - Screen.height / 2f) * Upp, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / Upp + Screen.width / 2f, (w.y - c.y) / Upp + Screen.height / 2f, w.z);
        }
        public Ray ScreenPointToRay(Vector3 p) { var w = ScreenToWorldPoint(p); return new Ray(new Vector3(w.x, w.y, transform.position.z)); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
