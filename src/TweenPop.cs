using DG.Tweening;
using UnityEngine;

/// <summary>A UI piece that pops in (grows from nothing to its size) each time it is shown.</summary>
public class TweenPop : MonoBehaviour
{
    public float duration = 0.3f;

    void OnEnable()
    {
        Vector3 size = transform.localScale == Vector3.zero ? Vector3.one : transform.localScale;
        transform.localScale = Vector3.zero;
        transform.DOScale(size, duration).SetEase(Ease.OutBack);
    }
}
