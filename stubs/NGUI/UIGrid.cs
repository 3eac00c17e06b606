// Stand-in for the NGUI plug-in: UIGrid (Reposition lays its children out in cells), UIScrollView, UIDragScrollView, SpringPanel.
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;
    bool reposition;
    public bool repositionNow { set { if (value) { reposition = true; enabled = true; } } }

    protected virtual void Start() => Reposition();
    protected virtual void Update() { if (reposition) Reposition(); }

    public virtual void Reposition()
    {
        reposition = false;
        int x = 0, y = 0;
        foreach (Transform t in transform.Cast<Transform>().ToList())
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            // CellSnap is laid out like Horizontal here, unlike NGUI, where CellSnap snaps each
            // child to its nearest cell.
            t.localPosition = arrangement == Arrangement.Vertical
                ? new Vector3(cellWidth * y, -cellHeight * x, z)
                : new Vector3(cellWidth * x, -cellHeight * y, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>
/// This class has no scrolling in this stub, unlike NGUI's UIScrollView, which drags and clamps its
/// panel's content.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel => GetComponent<UIPanel>();
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        var before = transform.localPosition;
        var after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((after - target).sqrMagnitude < 0.01f) { after = target; enabled = false; }
        transform.localPosition = after;
        var p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset -= (Vector2)(after - before);
        if (!enabled) onFinished?.Invoke();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos; sp.strength = strength; sp.onFinished = null; sp.enabled = true;
        return sp;
    }
}
