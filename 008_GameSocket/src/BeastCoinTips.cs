using UnityEngine;

/// <summary>A "+coins" text that rises from FromPos and hides; reused once it has hidden (Available).</summary>
public class BeastCoinTips : MonoBehaviour
{
    public UILabel NumLbl;
    public Vector3 FromPos;
    public float RiseDistance = 80f;
    public float ShowTime = 0.8f;

    float time = -1f;

    public bool Available { get { return time < 0f; } }

    public void Show(int num)
    {
        NumLbl.text = "+" + num;
        transform.localPosition = FromPos;
        gameObject.SetActive(true);
        time = 0f;
    }

    void Update()
    {
        if (time < 0f) return;
        time += Time.deltaTime;
        float t = Mathf.Clamp01(time / ShowTime);
        transform.localPosition = FromPos + new Vector3(0f, RiseDistance * t, 0f);
        if (t >= 1f)
        {
            time = -1f;
            gameObject.SetActive(false);
        }
    }
}
