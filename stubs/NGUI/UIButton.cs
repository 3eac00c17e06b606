// Stand-in for the NGUI plug-in: UIButton (taps run its onClick), UIProgressBar and UISlider.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour, ITappable
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public GameObject tweenTarget;
    bool isEnabledField = true;
    string normal;
    public Color defaultColor { get; set; } = Color.white;
    public bool isEnabled { get => enabled && isEnabledField; set => isEnabledField = value; }
    public string normalSprite
    {
        get => normal ??= Target()?.spriteName;
        set { normal = value; var s = Target(); if (s != null) s.spriteName = value; }
    }
    UISprite Target() => (tweenTarget ? tweenTarget : gameObject).GetComponent<UISprite>();
    public void OnTap()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); } finally { current = null; }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    float val = 1f;
    public float value
    {
        get => numberOfSteps > 1 ? Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1) : val;
        set
        {
            var v = Mathf.Clamp01(value);
            if (val == v) return;
            val = v;
            if (current != null) return;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = null; }
        }
    }
}

/// <summary>
/// This class adds nothing in this stub, unlike NGUI's UISlider, which sets its value from drags
/// and clicks on its bar.
/// </summary>
public class UISlider : UIProgressBar
{
}
