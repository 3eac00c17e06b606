// Stand-in for the DOTween plug-in: DOTweenAnimation, the component that holds a tween set up in the editor.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale }

    /// <summary>Its tween targets the GameObject; with no prefab data (animationType None) it only runs its time and fires onComplete.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true, autoKill = true, isFrom;
        public Vector3 endValueV3;
        public UnityEvent onComplete = new UnityEvent();
        public Tween tween;
        float timeRun;

        void Start() => CreateTween();

        public void CreateTween()
        {
            if (tween != null && !tween.killed) return;
            var t = transform;
            Tweener tw;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: tw = t.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: tw = t.DOLocalMove(endValueV3, duration); break;
                // This stub uses local rotation for Rotate, unlike DOTween's component, which
                // rotates in world space (DORotate) for that type.
                case DOTweenAnimationType.Rotate:
                case DOTweenAnimationType.LocalRotate: tw = t.DOLocalRotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: tw = t.DOScale(endValueV3, duration); break;
                default: timeRun = 0f; tw = DOTween.To(() => timeRun, x => timeRun = x, 1f, duration); break;
            }
            if (isFrom) tw.From();
            tween = tw.SetTarget(gameObject).SetDelay(delay).SetLoops(loops, loopType).SetEase(easeType).SetAutoKill(autoKill)
                .OnComplete(() => onComplete.Invoke());
            if (!autoPlay) tween.Pause();
        }

        public void DOPlay() { CreateTween(); DOTween.Play(gameObject); }
        public void DOPlayForward() { CreateTween(); DOTween.PlayForward(gameObject); }
        public void DOPlayBackwards() { CreateTween(); DOTween.PlayBackwards(gameObject); }
        public void DOPause() => DOTween.Pause(gameObject);
        public void DORewind() => DOTween.Rewind(gameObject);
        public void DORestart() => DORestart(false);
        public void DORestart(bool fromHere) { CreateTween(); DOTween.Restart(gameObject); }
        public void DOKill() { DOTween.Kill(gameObject); tween = null; }
    }
}
