// Stands in for Unity's engine: legacy Animation, Animator and their states; nothing moves, the clips' times run on the frame clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        /// <summary>A clip with no file behind it lasts one second.</summary>
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public class AnimationState
    {
        internal Animation owner;
        internal float baseTime, baseAt;
        bool on;
        float spd = 1f;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public int layer { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip?.length ?? 0f;
        internal WrapMode Wrap => wrapMode != WrapMode.Default ? wrapMode : owner != null && owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip?.wrapMode ?? WrapMode.Default;
        internal bool Ends => Wrap != WrapMode.Loop && Wrap != WrapMode.PingPong && Wrap != WrapMode.ClampForever;
        internal float RawTime => baseTime + (on ? (Time.time - baseAt) * spd : 0);
        internal void Rebase() { baseTime = RawTime; baseAt = Time.time; }
        internal bool On { get => on; set { Rebase(); on = value; } }
        public bool enabled { get { owner?.Refresh(); return on; } set { owner?.Refresh(); On = value; } }
        public float speed { get => spd; set { Rebase(); spd = value; } }
        public float time { get { owner?.Refresh(); return RawTime; } set { owner?.Refresh(); baseTime = value; baseAt = Time.time; } }
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
        internal AnimationState Copy(Animation o) => new AnimationState { owner = o, name = name, clip = clip, layer = layer, weight = weight, wrapMode = wrapMode, spd = spd };
    }

    public class Animation : Behaviour, IEnumerable, IShownState
    {
        List<AnimationState> states = new List<AnimationState>();
        List<AnimationState> queue = new List<AnimationState>();
        int statesOwner;
        AnimationClip defaultClip;
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool animatePhysics { get; set; }

        /// <summary>The states of this instance (an Instantiate copy gets fresh ones).</summary>
        List<AnimationState> States
        {
            get
            {
                if (statesOwner != GetInstanceID()) { states = states.Select(s => s.Copy(this)).ToList(); queue = new List<AnimationState>(); statesOwner = GetInstanceID(); }
                return states;
            }
        }
        AnimationState Find(string n) => States.FirstOrDefault(s => s.name == n);
        /// <summary>A clip that a missing prefab would have held is made on first use, one second long.</summary>
        AnimationState State(string n)
        {
            var s = Find(n);
            if (s == null) { s = new AnimationState { owner = this, name = n, clip = new AnimationClip { name = n } }; States.Add(s); }
            return s;
        }

        public AnimationClip clip
        {
            // With no default clip, this makes a one-second clip named after the GameObject. Unity
            // gives null in that case.
            get => defaultClip ??= States.FirstOrDefault()?.clip ?? State(gameObject != null ? gameObject.name : "Take 001").clip;
            set { defaultClip = value; if (value != null && Find(value.name) == null) AddClip(value, value.name); }
        }
        /// <summary>
        /// An unknown name makes a new state with a one-second clip here. Unity's indexer and
        /// GetClip give null for it.
        /// </summary>
        public AnimationState this[string name] => name == null ? null : State(name);
        public AnimationClip GetClip(string name) => name == null ? null : State(name).clip;
        public int GetClipCount() => States.Count;
        public void AddClip(AnimationClip c, string newName)
        {
            var s = Find(newName);
            if (s == null) States.Add(new AnimationState { owner = this, name = newName, clip = c });
            else s.clip = c;
        }
        public void RemoveClip(string n) { var s = Find(n); if (s != null) States.Remove(s); }
        public void RemoveClip(AnimationClip c) => States.RemoveAll(s => s.clip == c);
        public IEnumerator GetEnumerator() => States.ToList().GetEnumerator();

        /// <summary>Ends the non-looping states whose time ran out and starts the queued ones in turn.</summary>
        internal void Refresh()
        {
            float now = Time.time, lastEnd = now;
            bool any = false;
            for (bool changed = true; changed;)
            {
                changed = false;
                foreach (var s in States)
                    if (s.On && s.Ends && s.speed > 0)
                    {
                        float end = s.baseAt + (s.length - s.baseTime) / s.speed;
                        if (end <= now) { s.On = false; s.baseTime = 0; s.baseAt = now; lastEnd = any ? Math.Max(lastEnd, end) : end; any = true; changed = true; }
                    }
                if (queue.Count > 0 && !States.Any(s => s.On))
                {
                    var q = queue[0]; queue.RemoveAt(0);
                    q.On = true; q.baseTime = 0; q.baseAt = any ? lastEnd : now;
                    changed = true;
                }
            }
        }

        public bool isPlaying { get { Refresh(); return States.Any(s => s.On); } }
        public bool IsPlaying(string name) { Refresh(); var s = Find(name); return s != null && s.On; }

        public bool Play() => Play(clip.name, PlayMode.StopSameLayer);
        public bool Play(PlayMode mode) => Play(clip.name, mode);
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// <summary>
        /// This always returns true and makes the state if needed. Unity returns false when no such
        /// animation exists.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            Refresh();
            var s = State(animation);
            foreach (var o in States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer) && o.On) { o.On = false; o.baseTime = 0; }
            queue.Clear();
            if (!s.On) { s.baseTime = 0; s.baseAt = Time.time; s.On = true; }
            return true;
        }
        /// <summary>
        /// Nothing fades here: the clip starts at once and fadeLength is ignored. Unity blends the
        /// weights over fadeLength.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);
        /// <summary>
        /// This starts the state at full weight at once and ignores targetWeight and fadeLength.
        /// Unity fades the weight toward the target.
        /// </summary>
        public void Blend(string animation) { var s = State(animation); if (!s.On) { s.baseTime = 0; s.baseAt = Time.time; s.On = true; } }
        public void Blend(string animation, float targetWeight) => Blend(animation);
        public void Blend(string animation, float targetWeight, float fadeLength) => Blend(animation);

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer);
        public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation, queue, PlayMode.StopSameLayer);
        /// <summary>
        /// This returns the named state itself. Unity plays a queued clone of the state and returns
        /// that clone.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            Refresh();
            var s = State(animation);
            if (queue == QueueMode.PlayNow || !States.Any(o => o.On)) { Play(animation, mode); return s; }
            this.queue.Add(s);
            return s;
        }
        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => PlayQueued(animation, queue);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) => PlayQueued(animation, queue, mode);

        public void Stop() { queue.Clear(); foreach (var s in States) { s.On = false; s.baseTime = 0; } }
        public void Stop(string name) { var s = Find(name); if (s != null) { s.On = false; s.baseTime = 0; } }
        public void Rewind() { foreach (var s in States) s.time = 0; }
        public void Rewind(string name) { var s = Find(name); if (s != null) s.time = 0; }
        /// <summary>Applies the current pose: there is no pose to apply here.</summary>
        public void Sample() { }

        public string ShownState { get { Refresh(); var on = States.Where(s => s.On).Select(s => s.name).ToList(); return on.Count == 0 ? null : string.Join("+", on); } }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier => 1f;
        public bool loop { get; internal set; }
        public int shortNameHash => stateName == null ? 0 : Animator.StringToHash(stateName);
        public int nameHash => fullPathHash;
        public int fullPathHash => stateName == null ? 0 : Animator.StringToHash("Base Layer." + stateName);
        public int tagHash => 0;
        public bool IsName(string name) => stateName != null && (name == stateName || name == "Base Layer." + stateName);
        /// <summary>
        /// No tags exist here, so this is always false. Unity matches the tag set on the state in
        /// the controller.
        /// </summary>
        public bool IsTag(string tag) => false;
    }

    /// <summary>Keeps the state played and the parameters set; with no controller graph, a trigger stays set until reset.</summary>
    public class Animator : Behaviour, IShownState
    {
        Dictionary<string, object> pars = new Dictionary<string, object>();
        int parsOwner;
        string state;
        float stateAt, stateBase, spd = 1f;
        public bool applyRootMotion { get; set; }
        public float speed { get => spd; set { stateBase = Elapsed; stateAt = Time.time; spd = value; } }
        float Elapsed => stateBase + (Time.time - stateAt) * spd;
        Dictionary<string, object> Pars { get { if (parsOwner != GetInstanceID()) { pars = new Dictionary<string, object>(pars); parsOwner = GetInstanceID(); } return pars; } }

        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        /// <summary>
        /// Every name hashed here is remembered, and the int overloads below act only on ids made
        /// this way. Any other id is silently ignored, while Unity accepts any valid id.
        /// </summary>
        public static int StringToHash(string name)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(name ?? "")) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            int h = (int)~c;
            lock (names) names[h] = name;
            return h;
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!float.IsNegativeInfinity(normalizedTime)) { state = stateName; stateBase = normalizedTime; stateAt = Time.time; return; }
            if (state == stateName) return;
            state = stateName; stateBase = 0; stateAt = Time.time;
        }
        public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime) { if (names.TryGetValue(stateNameHash, out var n)) Play(n, layer, normalizedTime); }
        /// <summary>
        /// This jumps to the state at once from time zero with no blend, so IsInTransition stays
        /// false. Unity blends over duration.
        /// </summary>
        public void CrossFade(string stateName, float duration) => Play(stateName, -1, 0);
        public void CrossFade(string stateName, float duration, int layer) => Play(stateName, layer, 0);
        public void CrossFade(string stateName, float duration, int layer, float normalizedTime) => Play(stateName, layer, float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime);
        public void CrossFadeInFixedTime(string stateName, float duration) => Play(stateName, -1, 0);

        public void SetTrigger(string name) => Pars[name] = true;
        public void SetTrigger(int id) { if (names.TryGetValue(id, out var n)) SetTrigger(n); }
        public void ResetTrigger(string name) => Pars[name] = false;
        public void ResetTrigger(int id) { if (names.TryGetValue(id, out var n)) ResetTrigger(n); }
        public void SetBool(string name, bool value) => Pars[name] = value;
        public void SetBool(int id, bool value) { if (names.TryGetValue(id, out var n)) SetBool(n, value); }
        public bool GetBool(string name) => Pars.TryGetValue(name, out var v) && v is bool b && b;
        public bool GetBool(int id) => names.TryGetValue(id, out var n) && GetBool(n);
        public void SetInteger(string name, int value) => Pars[name] = value;
        public void SetInteger(int id, int value) { if (names.TryGetValue(id, out var n)) SetInteger(n, value); }
        public int GetInteger(string name) => Pars.TryGetValue(name, out var v) && v is int i ? i : 0;
        public int GetInteger(int id) => names.TryGetValue(id, out var n) ? GetInteger(n) : 0;
        public void SetFloat(string name, float value) => Pars[name] = value;
        public void SetFloat(int id, float value) { if (names.TryGetValue(id, out var n)) SetFloat(n, value); }
        /// <summary>
        /// Damping is ignored here and the value is set at once. Unity moves the value toward the
        /// target over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => Pars.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public float GetFloat(int id) => names.TryGetValue(id, out var n) ? GetFloat(n) : 0f;

        /// <summary>The state played; each state lasts one second of its clock, as no clip is behind it.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { stateName = state, length = 1f, speed = spd, normalizedTime = state == null ? 0 : Elapsed };
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public bool IsInTransition(int layerIndex) => false;
        public void InterruptMatchTarget() { }
        public void InterruptMatchTarget(bool completeMatch) { }
        /// <summary>Advances the state's clock by hand, as Unity's manual evaluation does.</summary>
        public void Update(float deltaTime) { stateBase += deltaTime * spd; }
        public void Rebind() { state = null; stateBase = 0; stateAt = Time.time; Pars.Clear(); }

        public string ShownState
        {
            get
            {
                var trig = Pars.Where(p => p.Value is bool b && b).Select(p => p.Key).ToList();
                if (state == null && trig.Count == 0) return null;
                return (state ?? "") + (trig.Count > 0 ? (state == null ? "" : " ") + "[" + string.Join(",", trig) + "]" : "");
            }
        }
    }
}
