// Stand-in for the DOTween plug-in: DOTween's static entry points and the hidden object whose Update drives every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Driver driver;
        public static float timeScale = 1f;

        internal static void Register(Tween t)
        {
            tweens.Add(t);
            if (driver) return;
            // This stub hides the driver object from the hierarchy, while DOTween's own [DOTween]
            // object is listed under DontDestroyOnLoad.
            var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<Driver>();
        }

        internal sealed class Driver : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    if (t.killed) { tweens.Remove(t); continue; }
                    if (t.sequence != null) continue;
                    t.Advance((t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime) * t.timeScale * timeScale);
                }
            }
        }

        static IEnumerable<Tween> Of(object targetOrId) =>
            tweens.FindAll(t => !t.killed && t.sequence == null && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId)));

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped);
        public static Sequence Sequence() => new Sequence();

        public static int Pause(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) if (t.playing) { t.playing = false; n++; } return n; }
        public static int Play(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) if (!t.playing && !t.completed) { t.playing = true; n++; } return n; }
        public static int PlayForward(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) { t.isBackwards = false; if (!t.completed) { t.playing = true; n++; } } return n; }
        public static int PlayBackwards(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) { t.isBackwards = true; if (t.elapsed > 0) { t.playing = true; n++; } } return n; }
        public static int Restart(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) { t.Rewind(); t.playing = true; n++; } return n; }
        public static int Rewind(object targetOrId) { int n = 0; foreach (var t in Of(targetOrId)) { t.Rewind(); n++; } return n; }
        public static int Kill(object targetOrId, bool complete = false) { int n = 0; foreach (var t in Of(targetOrId)) { t.Kill(complete); n++; } return n; }
    }
}
