// Plain stand-in of the Unity engine: Animator, audio, Camera, Renderer, Material, Sprite, RenderSettings, Gizmos (state holders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Records its parameters.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>
        /// Any parameter name is stored. A name never set reads as false or 0 in the getters below.
        /// Unity's Animator warns when its controller has no parameter of that name.
        /// </summary>
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => values.TryGetValue(name, out object v) && v is int i ? i : 0;
        /// <summary>
        /// The trigger stays true until ResetTrigger is called. Unity's Animator also clears it on
        /// its own when a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { values[name] = true; }
        public void ResetTrigger(string name) => values[name] = false;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute, loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour { }

    public class AudioClip : Object { public AudioClip(string name = "AudioClip") { this.name = name; } }

    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.Objects(false))
                    if (g.tag == "MainCamera" && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
        }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    /// <summary>A named placeholder; the host makes one with Sprite.Create(name).</summary>
    public class Sprite : Object
    {
        Sprite() { }
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material("Default-Skybox");
        public static float ambientIntensity = 1;
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// The body is empty, so nothing is drawn. Unity draws the line in the Scene view when this
        /// is called from a gizmo callback.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
