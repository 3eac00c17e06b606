using UnityEngine;

/// <summary>A number text that rises from where it is shown and hides; reused once it has hidden.</summary>
public class RisingTip : MonoBehaviour
{
    public float RiseDistance = 80f;
    public float ShowTime = 0.8f;

    Vector3 from;
    float time = -1f;

    protected bool Hidden { get { return time < 0f; } }

    protected void Rise(UILabel label, string text, Vector3 pos)
    {
        label.text = text;
        from = pos;
        transform.localPosition = pos;
        gameObject.SetActive(true);
        time = 0f;
    }

    void Update()
    {
        if (time < 0f) return;
        time += Time.deltaTime;
        float t = Mathf.Clamp01(time / ShowTime);
        transform.localPosition = from + new Vector3(0f, RiseDistance * t, 0f);
        if (t >= 1f)
        {
            time = -1f;
            gameObject.SetActive(false);
        }
    }
}
