using UnityEngine;

/// <summary>
/// A dropped item that flies out in an arc to the left or right of where it starts and lands;
/// number is how far along the row it lands (0 = next to its start).
/// </summary>
public class ThrowItem : MonoBehaviour
{
    public float duration = 0.6f;
    public float distance = 80f;
    public float height = 120f;

    Vector3 from, to;
    float elapsed = -1f;
    CallBack_Void onLanded;

    public void ResetAni(bool toLeft, CallBack_Void callBack = null, int number = 0)
    {
        from = transform.localPosition;
        float dx = distance * (1 + number * 0.25f) * (toLeft ? -1f : 1f);
        to = from + new Vector3(dx, 0f, 0f);
        onLanded = callBack;
        elapsed = 0f;
    }

    void Update()
    {
        if (elapsed < 0f) return;
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        Vector3 p = Vector3.Lerp(from, to, t);
        p.y += height * 4f * t * (1f - t);
        transform.localPosition = p;
        if (t >= 1f)
        {
            elapsed = -1f;
            if (onLanded != null) onLanded();
        }
    }
}
