using UnityEngine;

/// <summary>A reward icon that drops out of the beast, falls a little and goes away.</summary>
public class BeastDropItem : MonoBehaviour
{
    public float FallDistance = 150f;
    public float LifeTime = 1f;

    Vector3 from;
    float time = -1f;

    public void Show()
    {
        from = transform.localPosition;
        time = 0f;
    }

    void Update()
    {
        if (time < 0f) return;
        time += Time.deltaTime;
        float t = Mathf.Clamp01(time / LifeTime);
        transform.localPosition = from + new Vector3(0f, -FallDistance * t * t, 0f);
        if (t >= 1f) Destroy(gameObject);
    }
}
