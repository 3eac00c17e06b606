// Stand-in for the DOTween plug-in (DG.Tweening): Tween, Tweener, Sequence and their enums; they run on DOTween's frame driver.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        public float timeScale = 1f;
        public bool isBackwards;
        internal float duration, delay, elapsed;
        internal int loops = 1, stepsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, killed, started, completed, unscaled;
        internal Sequence sequence;
        internal TweenCallback onComplete, onStepComplete, onKill;

        protected Tween() { DOTween.Register(this); }
        internal float Full => loops < 0 ? float.PositiveInfinity : delay + duration * loops;
        internal abstract void Startup();
        internal abstract void Apply(float t);

        /// <summary>Puts the tween at time t from its start (delay included), running the callbacks it passes.</summary>
        internal void SetTime(float t)
        {
            t = Mathf.Clamp(t, 0f, Full);
            elapsed = t;
            if (t < delay && !started) return;
            if (!started) { started = true; Startup(); }
            float inner = Math.Max(0f, t - delay);
            bool end = loops >= 0 && t >= Full;
            int loop = end ? Math.Max(0, loops - 1) : duration > 0 ? (int)(inner / duration) : 0;
            float f = end ? 1f : duration > 0 ? (inner - loop * duration) / duration : 1f;
            // LoopType.Incremental is handled like Restart here, unlike DOTween, which adds the
            // end-minus-start difference again on each new loop.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            // A Sequence's own ease is never applied here, unlike DOTween, where an ease set on a
            // Sequence shapes its whole timeline.
            Apply(this is Sequence ? f : Evaluate(ease, f));
            for (; stepsDone < loop; stepsDone++) onStepComplete?.Invoke();
            if (end && !completed)
            {
                completed = true;
                onStepComplete?.Invoke();
                onComplete?.Invoke();
            }
            else if (!end) completed = false;
        }

        internal void Advance(float dt)
        {
            if (killed || !playing) return;
            if (target is UnityEngine.Object o && !o) { Kill(false); return; }
            if (isBackwards)
            {
                SetTime(elapsed - dt);
                if (elapsed <= 0f) playing = false;
                return;
            }
            SetTime(elapsed + dt);
            if (completed) { playing = false; if (autoKill) Kill(false); }
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && loops >= 0) SetTime(Full);
            killed = true; playing = false;
            onKill?.Invoke();
        }
        internal void Rewind()
        {
            if (started) { SetTime(0f); }
            elapsed = 0f; stepsDone = 0; completed = false; playing = false; isBackwards = false;
        }

        static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.Unset: case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                // Only the eases above are modelled, and every other one (InQuart and the rest of
                // the quart and quint eases, expo, circ, elastic, back, bounce and flash) runs
                // linear here, unlike DOTween, which gives each its own curve.
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false);
        internal abstract void MakeFrom();
    }

    /// <summary>A tween of one value from a getter/setter pair.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool startSet;
        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.duration = duration; this.lerp = lerp;
        }
        internal override void Startup() { if (!startSet) start = getter(); }
        internal override void Apply(float t) => setter(lerp(start, end, t));
        internal override void MakeFrom() { var cur = getter(); start = end; end = cur; startSet = true; setter(start); }
        public override Tweener ChangeStartValue(object v, float newDuration = -1)
        {
            start = (T)v; startSet = true;
            if (newDuration >= 0) duration = newDuration;
            return this;
        }
        public override Tweener ChangeEndValue(object v, float newDuration = -1, bool snapStartValue = false)
        {
            end = (T)v;
            if (snapStartValue) { start = getter(); startSet = true; }
            if (newDuration >= 0) duration = newDuration;
            return this;
        }
    }

    /// <summary>A shake around the value the target has when it starts: random points that fade, back to the start at the end.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 strength;
        readonly int vibrato;
        readonly bool fadeOut;
        Vector3 origin;
        Vector3[] points;
        internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength, int vibrato, bool fadeOut)
            : this(getter, setter, duration, new Vector3(strength, strength, strength), vibrato, fadeOut) { }
        internal ShakeTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            this.getter = getter; this.setter = setter; this.duration = duration; this.strength = strength;
            this.vibrato = Math.Max(1, (int)(vibrato * duration)); this.fadeOut = fadeOut; ease = Ease.Linear;
        }
        internal override void Startup()
        {
            origin = getter();
            points = new Vector3[vibrato + 1];
            for (int i = 0; i < vibrato; i++) points[i] = Vector3.Scale(UnityEngine.Random.insideUnitSphere, strength) * (fadeOut ? 1f - (float)i / vibrato : 1f);
        }
        internal override void Apply(float t)
        {
            float p = t * vibrato;
            int i = Math.Min(vibrato - 1, (int)p);
            Vector3 a = i == 0 ? Vector3.zero : points[i - 1], b = points[i];
            if (t >= 1f) { setter(origin); return; }
            setter(origin + Vector3.Lerp(a, b, p - i));
        }
        internal override void MakeFrom() { }
        public override Tweener ChangeStartValue(object v, float newDuration = -1) { if (newDuration >= 0) duration = newDuration; return this; }
        public override Tweener ChangeEndValue(object v, float newDuration = -1, bool snapStartValue = false) { if (newDuration >= 0) duration = newDuration; return this; }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback cb)> calls = new List<(float, TweenCallback)>();
        readonly HashSet<int> fired = new HashSet<int>();
        float lastPos;
        internal float lastInsertAt;
        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float at, Tween t)
        {
            if (t == null || t.sequence != null) return this;
            if (t.loops < 0) t.loops = 1;
            t.sequence = this; t.playing = false;
            items.Add((at, t));
            lastInsertAt = at;
            duration = Math.Max(duration, at + t.Full);
            return this;
        }
        internal Sequence AddCall(float at, TweenCallback cb)
        {
            calls.Add((at, cb));
            duration = Math.Max(duration, at);
            return this;
        }
        internal override void Startup() { }
        internal override void Apply(float f)
        {
            float pos = f * duration;
            if (pos < lastPos) fired.Clear();
            foreach (var (at, t) in items) if (pos >= at || t.started) t.SetTime(pos - at);
            for (int i = 0; i < calls.Count; i++)
                if (pos >= calls[i].at && fired.Add(i)) calls[i].cb?.Invoke();
            lastPos = pos;
        }
    }
}
