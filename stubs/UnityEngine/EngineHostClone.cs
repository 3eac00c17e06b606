// Stand-in for Unity's engine: Instantiate's deep clone and the blank-prefab field filling (the GUIDE's rule 1).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static bool Serialized(FieldInfo f) => !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeFieldAttribute"));

        /// <summary>The fields an Instantiate copies: a game type's serialized fields, an engine stand-in's whole state.</summary>
        static FieldInfo[] CopiedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var k = t; k != null && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
                list.AddRange(k.GetFields(InstanceFields).Where(f => IsGameType(k) ? Serialized(f) : !typeof(Delegate).IsAssignableFrom(f.FieldType) && k != typeof(Transform)));
            return fieldCache[t] = list.ToArray();
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo is null)
            {
                var copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool asset = !(parent is null) && parent.go.isAsset;
            if (asset) AssetMode++;
            GameObject root;
            try { root = CloneTree(srcGo, map); } finally { if (asset) AssetMode--; }
            bool wantActive = srcGo.activeField;
            root.activeField = false;
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map.ToList())
                if (kv.Key is Component sc && !(sc is Transform))
                    foreach (var f in CopiedFields(sc.GetType())) f.SetValue(kv.Value, CloneValue(f.GetValue(sc), map, 0));
            if (!(parent is null)) root.tr.SetParent(parent, worldSpace && pos == null);
            if (pos != null) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
            foreach (var c in map.Values.OfType<Component>().ToList()) if (!(c is Transform)) Fill((Component)c);
            SetActive(root, wantActive);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag, isStatic = src.isStatic, activeField = src.activeField, buttons = src.buttons };
            map[src] = g;
            if (src.tr is RectTransform srt)
            {
                var rt = (RectTransform)ReplaceTransform(g);
                rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot;
            }
            g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
            map[src.tr] = g.tr;
            foreach (var sc in src.comps.Where(c => !(c is Transform)))
            {
                var c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.go = g; g.comps.Add(c);
                if (!g.isAsset) live.Add(c);
                map[sc] = c;
            }
            foreach (var child in src.tr.children)
            {
                var cg = CloneTree(child.go, map);
                roots.Remove(cg);
                cg.tr.parentT = g.tr; g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case UnityEventBase _: return Activator.CreateInstance(v.GetType(), true);
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                    return na;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 6) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(CloneValue(x, map, depth + 1));
                return nl;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(Type.EmptyTypes) != null && IsGameType(t))
            {
                var n = Activator.CreateInstance(t);
                for (var k = t; k != null && k != typeof(object); k = k.BaseType)
                    foreach (var f in k.GetFields(InstanceFields).Where(Serialized)) f.SetValue(n, CloneValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }

        // Rule 3: a placeholder prefab takes the view data that a job needs from Resources/Views/<name>.json:
        // field values, a count of blank slots for an array or list of objects (or of a prefab's [Serializable] entries), the game class a GameObject field's prefab carries.
        // "class" names the game class that a placeholder carries when neither its name nor a panel's Name constant tells it (Resources.Make reads it).
        internal static void ApplyView(Component c, System.Text.Json.JsonElement view, string file)
        {
            foreach (var p in view.EnumerateObject())
            {
                if (p.Name == "class") continue;
                // "buttons": the methods that the buttons of this object's prefab call (a tap reaches only these).
                if (p.Name == "buttons") { c.go.buttons = p.Value.EnumerateArray().Select(x => x.GetString()).ToArray(); continue; }
                // "components": the game or engine components that the prefab's root carries besides its class (e.g. two TweenPositions);
                // an object names each with its own view data (a pickup's trigger collider: {"BoxCollider": {"isTrigger": true}}).
                if (p.Name == "components")
                {
                    foreach (var n in p.Value.EnumerateArray())
                        if (n.ValueKind == System.Text.Json.JsonValueKind.String) Carrying(c.gameObject, n.GetString());
                        else foreach (var k in n.EnumerateObject())
                            {
                                AssetMode++;
                                try { ApplyView(AddComponent(c.gameObject, FindType(k.Name)), k.Value, file); } finally { AssetMode--; }
                            }
                    continue;
                }
                // "children": named objects that the prefab holds under this object, each with its own view data (a model's bone that the code finds by name, a road's ground);
                // a child's "class" is the game class it carries, whose fields its view data then holds (a panel's buttons, each with its index).
                if (p.Name == "children")
                {
                    if (c.go.isAsset) AssetMode++;
                    try
                    {
                        foreach (var n in p.Value.EnumerateObject())
                        {
                            var child = new GameObject(n.Name).transform;
                            child.SetParent(c.transform, false);
                            Component target = child;
                            if (n.Value.TryGetProperty("class", out var k)) target = ((Transform)Carrying(child, k.GetString())).GetComponent(FindType(k.GetString()));
                            ApplyView(target, n.Value, file);
                        }
                    }
                    finally { if (c.go.isAsset) AssetMode--; }
                    continue;
                }
                var f = FieldNamed(c.GetType(), p.Name);
                // A child's view names its components' fields too (an obstacle's id): the game component that has the field takes it.
                if (f == null && c.go.comps.FirstOrDefault(o => !ReferenceEquals(o, c) && IsGameType(o.GetType()) && FieldNamed(o.GetType(), p.Name) != null) is Component holder)
                {
                    ApplyView(holder, System.Text.Json.JsonDocument.Parse("{" + System.Text.Json.JsonSerializer.Serialize(p.Name) + ":" + p.Value.GetRawText() + "}").RootElement, file);
                    continue;
                }
                if (f == null)
                {
                    // An engine component's own data in a child's view (an Image's sprite): a blank sprite named as the view says.
                    if (c.GetType().GetProperty(p.Name) is PropertyInfo pr && pr.PropertyType == typeof(Sprite) && p.Value.ValueKind == System.Text.Json.JsonValueKind.String)
                        pr.SetValue(c, Blank(typeof(Sprite), p.Value.GetString(), c, 0));
                    // Or a value of its own (a transform's place and scale).
                    else if (!IsGameType(c.GetType()) && c.GetType().GetProperty(p.Name) is PropertyInfo pv && pv.CanWrite)
                        pv.SetValue(c, System.Text.Json.JsonSerializer.Deserialize(p.Value.GetRawText(), pv.PropertyType, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
                    else Console.Error.WriteLine("view " + file + ": no field " + p.Name);
                    continue;
                }
                var t = f.FieldType;
                // An object for a component field: that child's own view data (for a GameObject field, its transform's).
                if ((typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) && p.Value.ValueKind == System.Text.Json.JsonValueKind.Object)
                {
                    var child = f.GetValue(c) is GameObject g ? g.transform : f.GetValue(c) as Component;
                    if (child != null && Object.Alive(child)) ApplyView(child, p.Value, file);
                    continue;
                }
                var e = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                bool objects = e != null && (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e));
                // A count of blank slots, or (for objects) a list of class names: that many slots, each carrying its class.
                string[] classes = p.Value.ValueKind == System.Text.Json.JsonValueKind.Number && (objects || e != null && e.IsClass && (e.Attributes & TypeAttributes.Serializable) != 0 && IsGameType(e))
                    ? new string[p.Value.GetInt32()]
                    : objects && p.Value.ValueKind == System.Text.Json.JsonValueKind.Array && p.Value.EnumerateArray().All(x => x.ValueKind == System.Text.Json.JsonValueKind.String)
                    ? p.Value.EnumerateArray().Select(x => x.GetString()).ToArray() : null;
                if (classes != null)
                {
                    var a = Array.CreateInstance(e, classes.Length);
                    for (int i = 0; i < classes.Length; i++)
                    {
                        var slot = Blank(e, f.Name + i, c, 0);
                        a.SetValue(classes[i] == null ? slot : Carrying((Object)slot, classes[i]), i);
                    }
                    f.SetValue(c, t.IsArray ? a : Activator.CreateInstance(t, a));
                }
                else if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && p.Value.ValueKind == System.Text.Json.JsonValueKind.String)
                    f.SetValue(c, Carrying(f.GetValue(c) as Object ?? (Object)Blank(t, f.Name, c, 0), p.Value.GetString()));
                // false: the prefab keeps that object inactive until the code shows it.
                else if (p.Value.ValueKind == System.Text.Json.JsonValueKind.False && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
                {
                    var o = f.GetValue(c) as Object ?? (Object)Blank(t, f.Name, c, 0);
                    (o as GameObject ?? ((Component)o).gameObject).SetActive(false);
                    f.SetValue(c, o);
                }
                else if (p.Value.ValueKind == System.Text.Json.JsonValueKind.Null && typeof(Object).IsAssignableFrom(t))
                {
                    // An object reference the prefab leaves empty (the code finds it at run time): no blank stands in.
                    if (f.GetValue(c) is Object old && Object.Alive(old)) Object.DestroyImmediate(old is Component oc ? oc.gameObject : old);
                    f.SetValue(c, null);
                    viewEmpty.Add(f);
                }
                else f.SetValue(c, System.Text.Json.JsonSerializer.Deserialize(p.Value.GetRawText(), t, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
            }
        }

        static FieldInfo FieldNamed(Type t, string name)
        {
            FieldInfo f = null;
            for (var k = t; f == null && k != null; k = k.BaseType) f = k.GetField(name, InstanceFields);
            return f;
        }

        /// <summary>A view's class name: the slot's object (a prefab or a child) also carries that game class.</summary>
        static Object Carrying(Object slot, string cls)
        {
            var g = slot as GameObject ?? ((Component)slot).gameObject;
            AssetMode++;
            try { AddComponent(g, FindType(cls)); } finally { AssetMode--; }
            return slot;
        }

        // Rule 1: a new component's serialized fields that are still null get what an empty prefab gives them.
        static readonly HashSet<FieldInfo> viewEmpty = new HashSet<FieldInfo>();
        static int fillDepth;
        const int MaxFillDepth = 2;
        internal static void Fill(Component c)
        {
            if (!IsGameType(c.GetType())) return;
            FillFields(c, c.GetType(), c, 0);
        }
        static void FillFields(object target, Type type, Component owner, int nest)
        {
            for (var k = type; k != null && IsGameType(k); k = k.BaseType)
                foreach (var f in k.GetFields(InstanceFields).Where(Serialized))
                {
                    if (viewEmpty.Contains(f)) continue;
                    var v = f.GetValue(target);
                    // A preallocated array of objects stands for the prefab's filled slots: null elements get blanks too.
                    if (v is Array arr && arr.Length > 0 && (arr.GetType().GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(arr.GetType().GetElementType())))
                        for (int i = 0; i < arr.Length; i++)
                            if (!(arr.GetValue(i) is Object e && Object.Alive(e))) arr.SetValue(Blank(arr.GetType().GetElementType(), f.Name + i, owner, nest), i);
                    if (v is Object uo ? Object.Alive(uo) : v != null) continue;
                    var nv = Blank(f.FieldType, f.Name, owner, nest);
                    if (nv != null) f.SetValue(target, nv);
                }
        }
        static object Blank(Type t, string name, Component owner, int nest)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) return Activator.CreateInstance(t, true);
            // A sprite the prefab assigns (a state image of a button or node) stands as a blank sprite named after the field.
            if (t == typeof(Sprite)) { var sp = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); sp.name = name; return sp; }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                if (fillDepth >= MaxFillDepth || t.IsAbstract || t.ContainsGenericParameters) return null;
                if (ExistingSingleton(t) is Object single) return single;
                if (IsGameType(t))
                    for (var up = owner.transform; !(up is null); up = up.parentT)
                        if (up.go.comps.FirstOrDefault(x => t.IsInstanceOfType(x) && !ReferenceEquals(x, owner)) is Component back) return back;
                bool asset = owner.go.isAsset;
                if (asset) AssetMode++;
                fillDepth++;
                try
                {
                    var child = new GameObject(name);
                    child.tr.SetParent(owner.transform, false);
                    if (t == typeof(GameObject))
                    {
                        // A uGUI panel's prefab children are UI objects: they have RectTransforms.
                        if (UsesUGUI(owner.GetType())) AddComponent(child, typeof(RectTransform));
                        return child;
                    }
                    return AddComponent(child, t);
                }
                finally { fillDepth--; if (asset) AssetMode--; }
            }
            if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0 && IsGameType(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && nest < 3)
            {
                var n = Activator.CreateInstance(t);
                FillFields(n, t, owner, nest + 1);
                return n;
            }
            return null;
        }
        static bool UsesUGUI(Type t) => t.GetFields(InstanceFields).Any(f => IsUGUI(f.FieldType));
        static bool IsUGUI(Type t) => t.Namespace == "UnityEngine.UI" || (t.IsArray && IsUGUI(t.GetElementType())) || (t.IsGenericType && t.GetGenericArguments().Any(IsUGUI));
        static Object ExistingSingleton(Type t)
        {
            if (!IsGameType(t)) return null;
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t && f.GetValue(null) is Object o && Object.Alive(o) && !((Component)o).go.isAsset) return o;
            return null;
        }
    }
}
