using UnityEngine;

/// <summary>
/// One red envelope: it falls down the screen and is gone after FallTime; tapped before that, its
/// reward is caught. A guide envelope (negative index) waits for its tap.
/// </summary>
public class UIRedPaperItem : MonoBehaviour
{
    public Item mReward;
    public float FallSpeed = 300f;
    public float FallTime = 2f;

    int index;
    float time;

    public void Init(Item reward, int index)
    {
        mReward = reward;
        this.index = index;
        time = 0f;
    }

    void Update()
    {
        if (index < 0) return;
        time += Time.deltaTime;
        transform.localPosition += new Vector3(0f, -FallSpeed * Time.deltaTime, 0f);
        if (time >= FallTime) UIRedPaperPanel.instance.OnDestroyItem(this, false);
    }

    public void OnClick()
    {
        UIRedPaperPanel.instance.OnDestroyItem(this, true);
    }
}
