// Stands in for Unity's engine: ParticleSystem, which keeps its settings and play state on the frame clock and emits nothing.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component, IShownState
    {
        /// <summary>
        /// Holds only a constant; Unity's curve and random-range modes are not kept, and setters
        /// read only the constant.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        /// <summary>A view on the system's own settings: writes go to the system, as in Unity.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.duration; set => ps.dur = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
            public MinMaxCurve startDelay { get => ps.startDelay; set => ps.startDelay = value.constant; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value.constant; }
            public MinMaxCurve startSpeed { get => ps.startSpeed; set => ps.startSpeed = value.constant; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value.constant; }
            public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value.color; }
            public float startDelayMultiplier { get => ps.startDelay; set => ps.startDelay = value; }
            public float startLifetimeMultiplier { get => ps.startLifetime; set => ps.startLifetime = value; }
            public float startSpeedMultiplier { get => ps.startSpeed; set => ps.startSpeed = value; }
            public float startSizeMultiplier { get => ps.startSize; set => ps.startSize = value; }
            public float simulationSpeed { get => ps.playbackSpeed; set => ps.playbackSpeed = value; }
            public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
        }

        float dur = 5f;
        public float duration => dur;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public int maxParticles { get; set; } = 1000;
        public MainModule main => new MainModule(this);

        bool playing, paused;
        float startAt, heldTime;
        float Elapsed => playing && !paused ? heldTime + (Time.time - startAt) * playbackSpeed : heldTime;
        /// <summary>Playback position: wraps for a loop, stops at the duration otherwise.</summary>
        public float time
        {
            get { float t = Math.Max(0, Elapsed - startDelay); return loop ? (dur > 0 ? t % dur : 0) : Math.Min(t, dur); }
            set { heldTime = value + startDelay; startAt = Time.time; }
        }
        /// <summary>A non-looping system plays until its last particles have lived out their lifetime.</summary>
        public bool isPlaying => playing && !paused && (loop || Elapsed < startDelay + dur + startLifetime);
        public bool isPaused => paused;
        public bool isStopped => !isPlaying && !paused;
        public bool isEmitting => isPlaying && enableEmission && (loop || Elapsed < startDelay + dur);
        /// <summary>
        /// Estimated from the clock rather than counted: emissionRate times the time spent
        /// emitting, capped at startLifetime and maxParticles. For example, a rate of 10 with no
        /// delay at 0.5 s gives 5. It drops to 0 once emission ends, while Unity still counts the
        /// particles that are alive.
        /// </summary>
        public int particleCount => isEmitting ? Math.Min(maxParticles, (int)(emissionRate * Math.Min(Math.Max(0, Elapsed - startDelay), startLifetime))) : 0;

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
            {
                if (p.paused) { p.paused = false; p.startAt = Time.time; continue; }
                if (p.isPlaying) continue;
                p.playing = true; p.heldTime = 0; p.startAt = Time.time;
            }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = p.paused = false; p.heldTime = 0; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) if (p.playing && !p.paused) { p.heldTime = p.Elapsed; p.paused = true; } }
        public void Clear() => Clear(true);
        /// <summary>
        /// Does nothing here, so particleCount keeps following the play clock; Unity removes every
        /// live particle.
        /// </summary>
        public void Clear(bool withChildren) { }
        /// <summary>Fast-forwards to t and holds there, as Unity's Simulate does.</summary>
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (var p in Systems(withChildren)) { p.heldTime = (restart ? 0 : p.Elapsed) + t; p.playing = p.paused = true; }
        }

        public string ShownState => isPlaying ? "particles" : null;
    }
}
