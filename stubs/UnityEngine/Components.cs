// Stand-in for the Unity engine: colliders, renderers and materials, audio and particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] Material own;
        /// <summary>The renderer's own copy of the shared material, made at its first use.</summary>
        public Material material => own ??= new Material(sharedMaterial);
        /// <summary>The colour on screen: the own material's once made, else the shared one's.</summary>
        internal Color shownColor => (own ?? sharedMaterial)?.color ?? default;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Sound is a printed line naming the object and the source.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; say("play"); }
        public void Pause() { isPlaying = false; say("pause"); }
        void say(string what) => Engine.output.WriteLine("audio " + name + "[" + Array.IndexOf(GetComponents<AudioSource>(), this) + "] " + what);
    }

    /// <summary>While playing, the engine sends OnParticleCollision to the colliders in its column.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        Color start, overLifetime, overTrail;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public MainModule main => new MainModule(this);
        public TrailModule trails => new TrailModule(this);

        /// <summary>Writes through to its system, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public Color startColor { get => ps.start; set => ps.start = value; }
        }

        public struct TrailModule
        {
            readonly ParticleSystem ps;
            internal TrailModule(ParticleSystem ps) { this.ps = ps; }
            public Color colorOverLifetime { get => ps.overLifetime; set => ps.overLifetime = value; }
            public Color colorOverTrail { get => ps.overTrail; set => ps.overTrail = value; }
        }
    }
}
