// Stand-in for the NGUI plug-in: EventDelegate (a callback, or a target's method by name) and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    Callback callback;
    public MonoBehaviour target { get; private set; }
    public string methodName { get; private set; }
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool isValid => callback != null || target != null && !string.IsNullOrEmpty(methodName);

    public bool Execute()
    {
        if (callback != null) { callback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        // Only a method with no parameters is found here, unlike NGUI's EventDelegate, which can
        // also call a method whose parameters it fills from its parameter list.
        var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null) { Debug.LogError("Could not find method '" + methodName + "' on " + target.GetType()); return false; }
        try { m.Invoke(target, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        return true;
    }

    bool Same(EventDelegate o) => o != null && (callback != null ? Equals(callback, o.callback) : o.callback == null && target == o.target && methodName == o.methodName);

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            var del = list[i];
            if (del != null)
            {
                try { del.Execute(); } catch (Exception e) { Debug.LogException(e); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            i++;
        }
    }
    public static bool IsValid(List<EventDelegate> list) => list != null && list.Exists(d => d != null && d.isValid);
    public static EventDelegate Set(List<EventDelegate> list, Callback callback) { if (list == null) return null; list.Clear(); var d = new EventDelegate(callback); list.Add(d); return d; }
    public static void Set(List<EventDelegate> list, EventDelegate del) { if (list == null) return; list.Clear(); list.Add(del); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        var d = new EventDelegate(callback) { oneShot = oneShot };
        var had = list.Find(d.Same);
        if (had != null) return had;
        list.Add(d);
        return d;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev.oneShot);
    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null || list.Exists(ev.Same)) return;
        list.Add(new EventDelegate { callback = ev.callback, target = ev.target, methodName = ev.methodName, oneShot = oneShot });
    }
    public static bool Remove(List<EventDelegate> list, Callback callback) => list != null && list.RemoveAll(d => d != null && Equals(d.callback, callback)) > 0;
    public static bool Remove(List<EventDelegate> list, EventDelegate ev) => list != null && list.RemoveAll(d => ev != null && ev.Same(d)) > 0;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        var go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }
    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        var t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero; t.localRotation = Quaternion.identity; t.localScale = Vector3.one;
        go.layer = parent.layer;
    }
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform c in go.transform) SetLayer(c.gameObject, layer);
    }
    public static void SetChildLayer(Transform t, int layer)
    {
        foreach (Transform c in t) { c.gameObject.layer = layer; SetChildLayer(c, layer); }
    }
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
}
