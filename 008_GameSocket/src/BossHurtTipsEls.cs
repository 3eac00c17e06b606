using UnityEngine;

/// <summary>A "-damage" text over the boss that rises and hides; reused once hidden (IsAvailable).</summary>
public class BossHurtTipsEls : MonoBehaviour
{
    public UILabel HurtLbl;
    public float RiseDistance = 60f;
    public float ShowTime = 0.8f;

    Vector3 from;
    float time = -1f;

    public bool IsAvailable { get { return time < 0f; } }

    public void Show(int hurtNum, Vector3 pos)
    {
        HurtLbl.text = "-" + hurtNum;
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
