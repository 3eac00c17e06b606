// Stand-in for the DOTween plug-in: the settings, control and shortcut (DO*) extension methods the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t.sequence == null && !t.started) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.lastInsertAt, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.AddCall(s.duration, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.AddCall(atPosition, callback);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (!t.killed && !t.completed) t.playing = true; return t; }
        // DOTween logs a null tween as invalid and goes on.
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
        public static void Restart(this Tween t) { t.Rewind(); t.playing = true; }
        public static void Rewind(this Tween t) => t.Rewind();
        public static void Complete(this Tween t) { if (t.loops >= 0) t.SetTime(t.Full); }
        public static void PlayForward(this Tween t) { t.isBackwards = false; t.Play(); }
        public static void PlayBackwards(this Tween t) { t.isBackwards = true; t.playing = t.elapsed > 0; }
        public static bool IsPlaying(this Tween t) => t.playing && !t.killed;
        public static bool IsActive(this Tween t) => !t.killed;
    }

    public static class ShortcutExtensions
    {
        static Tweener V3(Component target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float duration) =>
            new TweenerCore<Vector3>(g, s, end, duration, Vector3.LerpUnclamped).SetTarget(target);
        static Tweener F(Component target, DOGetter<float> g, DOSetter<float> s, float end, float duration, bool snapping) =>
            new TweenerCore<float>(g, s, end, duration, snapping ? (a, b, t) => Mathf.Round(Mathf.LerpUnclamped(a, b, t)) : (System.Func<float, float, float, float>)Mathf.LerpUnclamped).SetTarget(target);

        /// <summary>
        /// This stub ignores snapping for DOMove and DOLocalMove, while DOTween rounds every value
        /// to an integer when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, x => target.position = x, endValue, duration);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, snapping);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            V3(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// This stub ignores mode and always slerps to the target rotation, so FastBeyond360 and
        /// the other modes don't turn past 360° as they do in DOTween.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new TweenerCore<Quaternion>(() => target.localRotation, x => target.localRotation = x, Quaternion.Euler(endValue), duration, Quaternion.SlerpUnclamped).SetTarget(target);
        /// <summary>
        /// This stub's shakes ignore randomness and snapping; in DOTween, randomness varies the
        /// direction of each shake and snapping rounds to integers.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            new ShakeTweener(() => target.localPosition, x => target.localPosition = x, duration, strength, vibrato, fadeOut).SetTarget(target);
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            new ShakeTweener(() => target.localPosition, x => target.localPosition = x, duration, strength, vibrato, fadeOut).SetTarget(target);
        /// <summary>
        /// randomness is ignored here too, unlike in DOTween.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true) =>
            new ShakeTweener(() => target.localEulerAngles, x => target.localEulerAngles = x, duration, strength, vibrato, fadeOut).SetTarget(target);
        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            new TweenerCore<Color>(() => target.color, x => target.color = x, endValue, duration, (a, b, t) => a + (b - a) * t).SetTarget(target);
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.value, x => target.value = x, endValue, duration, snapping);

        public static int DOPlayForward(this Component target) => DOTween.PlayForward(target);
    }
}
