// Stand-in for the iTween plug-in: MoveTo (to a position or along a path), ScaleTo and ShakePosition run over game time (linear), then oncomplete.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    enum Kind { Move, Scale, Shake }
    Kind kind;
    Hashtable args;
    float time = 1f, delay, elapsed;
    bool running, local;
    Vector3 origin, amount;
    Vector3[] points;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));
    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, Kind.Shake, args);
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => ShakePosition(target, Hash("amount", amount, "time", time));
    /// <summary>Editor gizmos: the stand-in draws nothing.</summary>
    public static void DrawLine(Transform[] line, Color color) { }
    public static void DrawPath(Transform[] path, Color color) { }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        var clean = new Hashtable();
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        var it = target.AddComponent<iTween>();
        it.kind = kind;
        it.args = clean;
        it.time = Num(clean["time"], 1f);
        it.delay = Num(clean["delay"], 0f);
        it.local = clean["islocal"] is bool b && b;
    }
    static float Num(object o, float def) => o == null ? def : System.Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);

    Vector3 Pos { get => local ? transform.localPosition : transform.position; set { if (local) transform.localPosition = value; else transform.position = value; } }

    void Begin()
    {
        running = true;
        if (kind == Kind.Scale) { origin = transform.localScale; amount = args["scale"] is Transform t ? t.localScale : (Vector3)(args["scale"] ?? origin); return; }
        origin = Pos;
        if (kind == Kind.Shake) { amount = (Vector3)(args["amount"] ?? Vector3.zero); return; }
        var list = new List<Vector3> { origin };
        if (args["path"] is Transform[] tp) foreach (var t in tp) list.Add(local ? t.localPosition : t.position);
        else if (args["path"] is Vector3[] vp) list.AddRange(vp);
        else list.Add(args["position"] is Transform t ? (local ? t.localPosition : t.position) : (Vector3)(args["position"] ?? origin));
        // Unless movetopath is true, the starting position is dropped, so the object jumps
        // straight to the path's first point; real iTween treats a missing movetopath as true.
        if (args["path"] != null && !(args["movetopath"] is bool m && m) && list.Count > 2) list.RemoveAt(0);
        points = list.ToArray();
        if (args["speed"] != null)
        {
            float len = 0f;
            for (int i = 1; i < points.Length; i++) len += Vector3.Distance(points[i - 1], points[i]);
            float speed = Num(args["speed"], 0f);
            time = speed > 0 ? len / speed : 0f;
        }
    }

    void Update()
    {
        if (!running) { if ((delay -= Time.deltaTime) > 0f) return; Begin(); }
        elapsed += Time.deltaTime;
        float f = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        switch (kind)
        {
            case Kind.Scale: transform.localScale = Vector3.Lerp(origin, amount, f); break;
            case Kind.Shake:
                // Each frame offsets by a fresh random share of the full amount, whereas real
                // iTween shrinks the shake as it nears the end.
                Pos = f >= 1f ? origin : origin + Vector3.Scale(amount, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
                break;
            default: Pos = Along(f); break;
        }
        if (f < 1f) return;
        Destroy(this);
        var onComplete = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(onComplete)) return;
        var receiver = args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage(onComplete, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Walks straight segments at an even speed, whereas real iTween follows a smooth curve through
    /// the points.
    /// </summary>
    Vector3 Along(float f)
    {
        if (points.Length == 1) return points[0];
        float total = 0f;
        for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float want = total * f;
        for (int i = 1; i < points.Length; i++)
        {
            float seg = Vector3.Distance(points[i - 1], points[i]);
            if (want <= seg && seg > 0f) return Vector3.Lerp(points[i - 1], points[i], want / seg);
            want -= seg;
        }
        return points[points.Length - 1];
    }
}
