// Stand-in for the NGUI plug-in: UITweener and TweenPosition/Scale/Rotation/Alpha/Color, run by the frame loop's Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }
    public static UITweener current;
    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public bool steeperCurves;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;
    bool started;
    float startTime, factor, amountSign = 1f;

    float amountPerDelta => (duration > 0f ? 1f / duration : 1000f) * amountSign;
    public float tweenFactor { get => factor; set => factor = Mathf.Clamp01(value); }

    protected virtual void Start() => Update();

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!started) { started = true; startTime = time + delay; }
        if (time < startTime) return;
        factor += amountPerDelta * delta;
        if (style == Style.Loop) { if (factor > 1f) factor -= Mathf.Floor(factor); }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 1f - (factor - Mathf.Floor(factor)); amountSign = -amountSign; }
            else if (factor < 0f) { factor = -factor; factor -= Mathf.Floor(factor); amountSign = -amountSign; }
        }
        if (style == Style.Once && (duration == 0f || factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            Sample(factor, true);
            enabled = false;
            if (current == this) return;
            var before = current; current = this;
            var list = onFinished; onFinished = new List<EventDelegate>();
            EventDelegate.Execute(list);
            foreach (var ed in list) if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            current = before;
        }
        else Sample(factor, false);
    }

    void OnDisable() => started = false;

    public void Sample(float f, bool isFinished)
    {
        float v = Mathf.Clamp01(f);
        switch (method)
        {
            case Method.EaseIn: v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v)); if (steeperCurves) v *= v; break;
            case Method.EaseOut: v = Mathf.Sin(0.5f * Mathf.PI * v); if (steeperCurves) { v = 1f - v; v = 1f - v * v; } break;
            // steeperCurves is ignored for EaseInOut here, unlike NGUI, which steepens this curve
            // too.
            case Method.EaseInOut: v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI); break;
            case Method.BounceIn: v = 1f - Bounce(1f - v); break;
            case Method.BounceOut: v = Bounce(v); break;
        }
        // The eased factor reaches OnUpdate as it is here, unlike NGUI's UITweener, which first
        // runs it through its animationCurve.
        OnUpdate(v, isFinished);
    }
    static float Bounce(float v)
    {
        if (v < 0.363636f) return 7.5685f * v * v;
        if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
        if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
        v -= 0.9545454f; return 7.5625f * v * v + 0.984375f;
    }

    public void SetOnFinished(EventDelegate.Callback del) => EventDelegate.Set(onFinished, del);
    public void SetOnFinished(EventDelegate del) => EventDelegate.Set(onFinished, del);
    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);
    public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);
    public void RemoveOnFinished(EventDelegate del) => EventDelegate.Remove(onFinished, del);

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void Play(bool forward)
    {
        amountSign = forward ? 1f : -1f;
        if (!enabled) { enabled = true; started = false; }
        Update();
    }
    public void ResetToBeginning()
    {
        started = false;
        factor = amountSign < 0f ? 1f : 0f;
        Sample(factor, false);
    }
    public void Toggle() { if (factor > 0f) amountSign = -amountSign; else amountSign = 1f; enabled = true; }

    protected abstract void OnUpdate(float factor, bool isFinished);
    public virtual void SetStartToCurrentValue() { }
    public virtual void SetEndToCurrentValue() { }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // Any component of type T is reused here, whatever its tweenGroup, unlike NGUI's Begin,
        // which looks for one with tweenGroup 0 and adds a new component when none has it.
        var comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.started = false;
        comp.duration = duration;
        comp.factor = 0f;
        comp.amountSign = 1f;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
    protected static T Finish<T>(T comp, float duration) where T : UITweener
    {
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public bool worldSpace;
    public Vector3 value
    {
        get => worldSpace ? transform.position : transform.localPosition;
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }
    protected override void OnUpdate(float f, bool isFinished) => value = from * (1f - f) + to * f;
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) => Begin(go, duration, pos, false);
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        var c = Begin<TweenPosition>(go, duration);
        c.worldSpace = worldSpace; c.from = c.value; c.to = pos;
        return Finish(c, duration);
    }
    public override void SetStartToCurrentValue() => from = value;
    public override void SetEndToCurrentValue() => to = value;
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = from * (1f - f) + to * f;
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var c = Begin<TweenScale>(go, duration);
        c.from = c.value; c.to = scale;
        return Finish(c, duration);
    }
    public override void SetStartToCurrentValue() => from = value;
    public override void SetEndToCurrentValue() => to = value;
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    public bool quaternionLerp;
    public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = quaternionLerp
        ? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f)
        : Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f)));
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        var c = Begin<TweenRotation>(go, duration);
        c.from = c.value.eulerAngles; c.to = rot.eulerAngles;
        return Finish(c, duration);
    }
    public override void SetStartToCurrentValue() => from = value.eulerAngles;
    public override void SetEndToCurrentValue() => to = value.eulerAngles;
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value
    {
        // With neither a UIRect nor a SpriteRenderer the stub reads 1 and writes nothing, unlike
        // NGUI's TweenAlpha, which goes on to other components such as a renderer's material.
        get { var r = GetComponent<UIRect>(); if (r != null) return r.alpha; var s = GetComponent<SpriteRenderer>(); return s != null ? s.color.a : 1f; }
        set
        {
            var r = GetComponent<UIRect>();
            if (r != null) { r.alpha = value; return; }
            var s = GetComponent<SpriteRenderer>();
            if (s != null) { var c = s.color; c.a = value; s.color = c; }
        }
    }
    protected override void OnUpdate(float f, bool isFinished) => value = Mathf.Lerp(from, to, f);
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var c = Begin<TweenAlpha>(go, duration);
        c.from = c.value; c.to = alpha;
        return Finish(c, duration);
    }
    public override void SetStartToCurrentValue() => from = value;
    public override void SetEndToCurrentValue() => to = value;
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    public Color value
    {
        // With neither a UIWidget nor a SpriteRenderer the stub reads white and writes nothing,
        // unlike NGUI's TweenColor, which goes on to other components such as a renderer's
        // material or a light.
        get { var w = GetComponent<UIWidget>(); if (w != null) return w.color; var s = GetComponent<SpriteRenderer>(); return s != null ? s.color : Color.white; }
        set { var w = GetComponent<UIWidget>(); if (w != null) { w.color = value; return; } var s = GetComponent<SpriteRenderer>(); if (s != null) s.color = value; }
    }
    protected override void OnUpdate(float f, bool isFinished) => value = Color.Lerp(from, to, f);
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var c = Begin<TweenColor>(go, duration);
        c.from = c.value; c.to = color;
        return Finish(c, duration);
    }
    public override void SetStartToCurrentValue() => from = value;
    public override void SetEndToCurrentValue() => to = value;
}
