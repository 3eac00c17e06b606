// Stand-in for Unity's engine: the player loop and scene host that runs the game here (lifecycle, clone, the player's commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public interface IShownText { string ShownText { get; } }
    public interface ITappable { void OnTap(); }
    public interface IShownState { string ShownState { get; } }
    /// <summary>A text field that takes the typed keys while it has the keyboard focus.</summary>
    internal interface ITypeable { string TypedText { get; set; } void EndTyping(); }

    public static partial class EngineHost
    {
        internal static int AssetMode;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> live = new List<Component>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        internal static int sceneIndex = -1;
        internal static string sceneName = "";
        static int pendingScene = -1;
        static AsyncOperation pendingOp;
        internal static bool quitRequested;
        static bool building;
        static TextWriter screenOut = Console.Out;

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        internal static int SceneIndexOf(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();
        internal static string SceneNameOf(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";

        // ---------- scenes ----------
        public static void LoadScene(int index)
        {
            // The old scene is torn down and the new one is built within this call, whereas
            // Unity's SceneManager.LoadScene finishes loading only on the next frame.
            if (!scenes.TryGetValue(index, out var s)) { Console.Error.WriteLine("Scene " + index + " couldn't be loaded: not registered"); return; }
            foreach (var g in roots.ToList()) if (!g.dontDestroy) DestroyNow(g);
            sceneIndex = index; sceneName = s.name;
            Time.levelLoadTime = Time.time;
            building = true;
            try { s.build(); } catch (Exception e) { LogException(e); }
            building = false;
            foreach (var c in live.ToArray()) if (!c.awoken && !c.destroyed && c.go.activeInHierarchy) Wake(c);
            SceneManagement.SceneManager.RaiseLoaded();
        }
        internal static AsyncOperation RequestScene(int index)
        {
            if (!scenes.ContainsKey(index)) { Console.Error.WriteLine("Scene " + index + " couldn't be loaded: not registered"); return new AsyncOperation(true); }
            // Only one pending load is kept. A second request made before the next Frame replaces
            // the first, and the earlier operation never finishes, unlike Unity, which works
            // through queued async loads in turn.
            pendingScene = index; pendingOp = new AsyncOperation(false);
            return pendingOp;
        }

        // ---------- objects ----------
        internal static void AddRoot(GameObject g) { if (!g.isAsset && !roots.Contains(g)) roots.Add(g); }
        internal static void RemoveRoot(GameObject g) => roots.Remove(g);
        internal static IEnumerable<GameObject> AllSceneObjects() => roots.ToList().SelectMany(r => r.Walk(true));
        internal static void AttachTransform(GameObject g, Transform t) { t.go = g; g.tr = t; g.comps.Insert(0, t); }

        static Transform ReplaceTransform(GameObject g)
        {
            var old = g.tr; var rt = new RectTransform { lp = old.lp, lr = old.lr, ls = old.ls, parentT = old.parentT };
            rt.children.AddRange(old.children); foreach (var c in rt.children) c.parentT = rt;
            if (!(old.parentT is null)) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            g.comps.Remove(old); old.destroyed = true;
            AttachTransform(g, rt);
            return rt;
        }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || !Object.Alive(g)) return null;
            if (typeof(Transform).IsAssignableFrom(type))
                return type == typeof(RectTransform) && !(g.tr is RectTransform) ? ReplaceTransform(g) : g.tr;
            foreach (var req in type.GetCustomAttributes(true).Where(a => a.GetType().Name.StartsWith("RequireComponent")))
                foreach (var f in req.GetType().GetFields().Where(f => f.FieldType == typeof(Type)))
                    if (f.GetValue(req) is Type rt && g.GetComponent(rt) == null && !rt.IsAbstract) AddComponent(g, rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g; g.comps.Add(c);
            if (!g.isAsset) live.Add(c);
            Fill(c);
            if (!g.isAsset && g.activeInHierarchy) Wake(c);
            return c;
        }

        internal static void SetActive(GameObject g, bool v)
        {
            if (g.activeField == v) return;
            bool was = g.activeInHierarchy;
            g.activeField = v;
            ActivationMaybeChanged(g, was);
        }
        internal static void ActivationMaybeChanged(GameObject g, bool was)
        {
            if (g.isAsset || g.destroyed || g.activeInHierarchy == was) return;
            if (was) Deactivate(g); else Activate(g);
        }
        static void Activate(GameObject g)
        {
            foreach (var c in g.comps.ToList()) { if (!g.activeInHierarchy) return; Wake(c); }
            foreach (var t in g.tr.children.ToList()) if (t.go.activeField && g.activeInHierarchy) Activate(t.go);
        }
        static void Deactivate(GameObject g)
        {
            foreach (var c in g.comps.ToList()) { Disable(c); if (c is MonoBehaviour mb) StopCoroutines(mb, _ => true); }
            foreach (var t in g.tr.children.ToList()) if (t.go.activeField) Deactivate(t.go);
        }
        static void Wake(Component c)
        {
            if (c.destroyed || c.go.isAsset || building) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.enableCalled && c.RunsMessages && !c.destroyed && c.go.activeInHierarchy) { c.enableCalled = true; Call(c, "OnEnable"); }
        }
        static void Disable(Component c) { if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); } }
        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go is null || b.go.isAsset || !b.go.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Disable(b);
        }

        internal static void Destroy(Object o, float t)
        {
            if (!Object.Alive(o)) return;
            pendingDestroy.Add((o, Time.time + t));
        }
        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                if (!g.isAsset && g.activeInHierarchy) Deactivate(g);
                DestroyTree(g);
                if (g.tr.parentT is null) roots.Remove(g); else g.tr.parentT.children.Remove(g.tr);
            }
            else if (o is Transform) DestroyNow(((Transform)o).go);
            else if (o is Component c)
            {
                Disable(c); DestroyComponent(c);
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject g)
        {
            foreach (var t in g.tr.children.ToList()) DestroyTree(t.go);
            foreach (var c in g.comps.ToList()) DestroyComponent(c);
            g.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); CancelInvoke(mb, null); }
            c.destroyed = true; live.Remove(c);
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null && k != typeof(Component); k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }
        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }
        internal static bool Call(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null || arg == null && m.GetParameters().Length > 0) return false;
            Invoke(c, m, arg);
            return true;
        }
        internal static object Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                var r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
                if (r is IEnumerator e && c is MonoBehaviour mb && Object.Alive(mb)) StartCoroutine(mb, e, m.Name);
                return r;
            }
            catch (Exception e) { LogException(e); return null; }
        }
        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Console.Error.WriteLine("Method " + name + " not found on " + mb.GetType().Name); return null; }
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { LogException(e); return null; }
        }
        internal static void SendMessage(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var g in targets)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.comps.ToList())
                    if (c is MonoBehaviour && !c.destroyed && FindMethod(c.GetType(), name) is MethodInfo m) { found = true; Invoke(c, m, value); }
            }
            if (!found && options == SendMessageOptions.RequireReceiver) Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
        }
        internal static void SendToObject(GameObject g, string name, object arg)
        {
            foreach (var c in g.comps.ToList()) if (c is MonoBehaviour && !c.destroyed) Call(c, name, arg);
        }

        // ---------- coroutines and invokes ----------
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (mb.go is null || !mb.go.activeInHierarchy || mb.go.isAsset)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)mb && which(c)).ToList()) { co.done = true; coroutines.Remove(co); }
        }
        static void Step(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); moved = false; co.stack.Clear(); }
                if (co.done) return;
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                return;
            }
        }
        enum Phase { Fixed, Update, End }
        static bool Ready(Coroutine co, Phase p)
        {
            switch (co.wait)
            {
                case WaitForFixedUpdate _: return p == Phase.Fixed;
                case WaitForEndOfFrame _: return p == Phase.End;
                case WaitForSeconds _: return p == Phase.Update && Time.time >= co.until - 1e-5f;
                case Coroutine c: return p == Phase.Update && c.done;
                case AsyncOperation op: return p == Phase.Update && op.isDone;
                default: return p == Phase.Update && co.stepFrame < Time.frameCount;
            }
        }
        static void ResumeCoroutines(Phase p)
        {
            foreach (var co in coroutines.ToList())
                if (!co.done && Object.Alive(co.owner) && Ready(co, p)) Step(co);
        }

        class Inv { public MonoBehaviour mb; public string name; public float due, rate; }
        static readonly List<Inv> invokes = new List<Inv>();
        internal static void AddInvoke(MonoBehaviour mb, string name, float t, float rate) => invokes.Add(new Inv { mb = mb, name = name, due = Time.time + t, rate = rate });
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => i.mb == (object)mb && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.due - 1e-5f) continue;
                if (!Object.Alive(i.mb)) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.due += Math.Max(i.rate, Time.fixedDeltaTime);
                if (FindMethod(i.mb.GetType(), i.name) is MethodInfo m) Invoke(i.mb, m, null);
                else Console.Error.WriteLine("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
            }
        }

        // ---------- the frame ----------
        static void ForEachLive(string message)
        {
            foreach (var c in live.ToArray())
                if (c.started && c.enableCalled && !c.destroyed && c.go.activeInHierarchy) Call(c, message);
        }
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (var c in live.ToArray())
                if (!c.started && c.enableCalled && !c.destroyed && c.go.activeInHierarchy) { c.started = true; Call(c, "Start"); }
            // FixedUpdate, the physics step and WaitForFixedUpdate run exactly once per frame
            // here. Unity runs them zero or more times per frame, as many as the accumulated
            // scaled time needs at the fixed step.
            if (Time.timeScale > 0)
            {
                ForEachLive("FixedUpdate");
                Physics.Step(live);
                ResumeCoroutines(Phase.Fixed);
            }
            ForEachLive("Update");
            ResumeCoroutines(Phase.Update);
            RunInvokes();
            ForEachLive("LateUpdate");
            // End-of-frame coroutines resume before the deferred destroys below, with no rendering
            // or OnGUI between. Unity finishes deferred destruction before rendering and resumes
            // WaitForEndOfFrame after it.
            ResumeCoroutines(Phase.End);
            foreach (var d in pendingDestroy.ToList())
                if (Time.time >= d.due - 1e-5f) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
            if (pendingScene >= 0 && pendingOp.allowSceneActivation)
            {
                int s = pendingScene; var op = pendingOp; pendingScene = -1;
                LoadScene(s);
                op.Finish();
            }
        }
        internal static void Quit()
        {
            foreach (var c in live.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, "OnApplicationQuit");
            quitRequested = true;
        }

        // ---------- the player's commands ----------
        public static void Run(TextReader input, TextWriter screen)
        {
            screenOut = screen;
            LoadScene(0);
            Frame();
            string line;
            while (!quitRequested && (line = input.ReadLine()) != null)
            {
                if (!Command(line)) break;
                if (!quitRequested) Frame();
            }
            if (!quitRequested) Quit();
            screen.Flush();
        }

        /// <summary>Runs one command line; false when it is "quit".</summary>
        public static bool Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (cmd)
                {
                    case "quit": Quit(); return false;
                    case "show": if (rest.Length == 0) ShowAll(); else ShowOne(rest); break;
                    case "wait":
                    case "hold":
                        int n = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Time.frameStep);
                        if (cmd == "hold") Input.TouchScreen(n);
                        for (int i = 0; i < n && !quitRequested; i++) Frame();
                        break;
                    case "key":
                        if (Enum.TryParse(rest, true, out KeyCode k)) { Input.Press(k); TypeKey(k); } else Console.Error.WriteLine("key: unknown key " + rest);
                        break;
                    case "tap": if (rest.Length == 0) Input.TouchScreen(); else Tap(rest); break;
                    case "tool": Tool(rest); break;
                    default: Console.Error.WriteLine("unknown command: " + line); break;
                }
            }
            catch (Exception e) { LogException(e); }
            return true;
        }

        internal static string PathOf(GameObject g) => g.tr.parentT is null ? g.name : PathOf(g.tr.parentT.go) + "/" + g.name;
        static IEnumerable<GameObject> Matches(string path, bool activeOnly)
        {
            path = path.Trim();
            bool fromRoot = path.StartsWith("/");
            path = path.Trim('/');
            return AllSceneObjects().Concat(EditedObjects()).Where(g => (!activeOnly || g.activeInHierarchy) &&
                (g.name == path || !fromRoot && path.Contains("/") && PathOf(g).EndsWith("/" + path) || PathOf(g) == path));
        }
        internal static GameObject FindActive(string path) => Matches(path, true).FirstOrDefault();
        public static GameObject FindForPlayer(string path, bool activeOnly = true) => Matches(path, activeOnly).LastOrDefault();

        static void ShowAll()
        {
            foreach (var r in roots.ToList().Concat(editStage.Where(Object.Alive))) ShowTree(r, 0);
            screenOut.Flush();
        }
        static void ShowTree(GameObject g, int depth)
        {
            if (!g.activeInHierarchy || (g.hideFlags & HideFlags.HideInHierarchy) != 0) return;
            var texts = g.comps.OfType<IShownText>().Where(t => !(t is Behaviour b) || b.enabled).Select(t => t.ShownText).Where(t => !string.IsNullOrEmpty(t)).ToList();
            screenOut.WriteLine(new string(' ', depth * 2) + g.name + (texts.Count > 0 ? ": " + string.Join(" ", texts.Select(t => "\"" + t.Replace("\n", "\\n") + "\"")) : ""));
            foreach (var c in g.tr.children.ToList()) ShowTree(c.go, depth + 1);
        }
        static string V(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
        static void ShowOne(string path)
        {
            var g = FindForPlayer(path, true) ?? FindForPlayer(path, false);
            if (g == null) { screenOut.WriteLine(path + ": not found"); screenOut.Flush(); return; }
            var states = g.comps.OfType<IShownState>().Select(s => s.ShownState).Where(s => !string.IsNullOrEmpty(s)).ToList();
            screenOut.WriteLine(PathOf(g) + " position=" + V(g.tr.position) + " rotation=" + V(g.tr.eulerAngles) + " active=" + (g.activeInHierarchy ? "true" : "false")
                + (states.Count > 0 ? " playing=" + string.Join(",", states) : ""));
            screenOut.Flush();
        }

        static void Tap(string target)
        {
            int sp = target.IndexOf(' ');
            string head = sp < 0 ? target : target.Substring(0, sp), arg = sp < 0 ? null : target.Substring(sp + 1).Trim();
            int dot = head.LastIndexOf('.');
            if (dot > 0 && !head.Contains("/") && FindType(head.Substring(0, dot)) is Type t && typeof(Component).IsAssignableFrom(t)) { TapMethod(t, head.Substring(dot + 1), arg); return; }
            var g = FindForPlayer(target);
            if (g == null) { Console.Error.WriteLine("tap: no active object " + target); return; }
            var field = g.comps.OfType<ITypeable>().FirstOrDefault() as Component;
            while (!(g.tr.parentT is null) && !g.comps.Any(IsTapHandler)) g = g.tr.parentT.go;
            // A text that no handler takes is an NGUI input's label (its UIInput is prefab data): it takes the focus.
            if (field != null && !g.comps.Any(IsTapHandler)) { Focus(field); return; }
            var ped = new PointerEventData(EventSystem.current) { pointerPress = g, pointerEnter = g, clickCount = 1 };
            foreach (var c in g.comps.ToList().Where(c => !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)))
            {
                try
                {
                    if (c is IPointerDownHandler d) d.OnPointerDown(ped);
                    if (c is MonoBehaviour && !(c is ITappable) && FindMethod(c.GetType(), "OnPress") is MethodInfo mp && mp.GetParameters().Length == 1) Invoke(c, mp, true);
                    if (c is IPointerUpHandler u) u.OnPointerUp(ped);
                    if (c is MonoBehaviour && !(c is ITappable) && FindMethod(c.GetType(), "OnPress") is MethodInfo mp2 && mp2.GetParameters().Length == 1) Invoke(c, mp2, false);
                    if (c is ITappable tp) tp.OnTap();
                    else if (c is IPointerClickHandler ch) ch.OnPointerClick(ped);
                    else if (c is MonoBehaviour && FindMethod(c.GetType(), "OnClick") is MethodInfo mc && mc.GetParameters().Length == 0) Invoke(c, mc, null);
                }
                catch (Exception e) { LogException(e); }
            }
        }
        // ---------- typing: the focused field takes the keys (letters as Unity types them, unshifted) ----------
        static Component typingFocus;
        internal static void Focus(Component field) => typingFocus = field;
        internal static bool HasFocus(Component field) => typingFocus == field && !field.destroyed && field.go.activeInHierarchy;
        static void TypeKey(KeyCode k)
        {
            if (!(typingFocus is ITypeable t) || !HasFocus(typingFocus)) return;
            string s = t.TypedText ?? "";
            if (k == KeyCode.Backspace) { if (s.Length > 0) t.TypedText = s.Substring(0, s.Length - 1); }
            else if (k == KeyCode.Return || k == KeyCode.KeypadEnter || k == KeyCode.Escape) { typingFocus = null; t.EndTyping(); }
            else if (k >= KeyCode.Space && k < KeyCode.Delete) t.TypedText = s + (char)k;
            else if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) t.TypedText = s + (char)('0' + (k - KeyCode.Keypad0));
        }

        static bool IsTapHandler(Component c) => c is ITappable || c is IPointerClickHandler || c is IPointerDownHandler || c is IPointerUpHandler
            || c is MonoBehaviour && (FindMethod(c.GetType(), "OnClick") != null || FindMethod(c.GetType(), "OnPress") != null);

        // A tap stands for a touch on a button of a shown panel: it reaches a method that the view of the panel or prefab the instance
        // sits in (its own object's or a parent's, Resources/Views/<name>.json) lists among its "buttons", on an instance active in the hierarchy.
        static void TapMethod(Type t, string method, string arg)
        {
            var shown = live.Where(c => t.IsInstanceOfType(c) && !c.destroyed && c.go.activeInHierarchy).ToList();
            if (shown.Count == 0) { Console.Error.WriteLine("tap: no shown " + t.Name + ": its panel is not on the screen"); return; }
            var target = shown.LastOrDefault(c => c.go.tr.GetComponentsInParent<Transform>(true).Any(up => up.go.buttons.Contains(method)));
            if (target == null) { Console.Error.WriteLine("tap: " + t.Name + "." + method + " is no button of a shown panel"); return; }
            // An NGUI button's UIButtonMessage reaches a private method too (SendMessage): a public one comes first.
            var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.Name == method)
                     .OrderBy(x => x.IsPublic ? 0 : 1).ThenBy(x => Math.Abs(x.GetParameters().Count(p => !p.HasDefaultValue) - (arg == null ? 0 : 1))).FirstOrDefault();
            if (m == null) { Console.Error.WriteLine("tap: no method " + t.Name + "." + method); return; }
            var ps = m.GetParameters();
            var args = ps.Select((p, i) => i == 0 && arg != null ? Convert(arg, p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            try { var r = m.Invoke(target, args); if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, method); }
            catch (Exception e) { LogException(e); }
        }
        static GameObject Asset(string name) { AssetMode++; try { return new GameObject(name); } finally { AssetMode--; } }
        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            // The button that a prefab's listener hands on: the object at that path, else a blank one of that name.
            if (t == typeof(GameObject) || t == typeof(Object)) return FindForPlayer(s) ?? FindForPlayer(s, false) ?? Asset(s);
            if (typeof(Component).IsAssignableFrom(t)) return (FindForPlayer(s) ?? FindForPlayer(s, false))?.GetComponent(t);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        // ---------- types of the game ----------
        static List<Type> allTypes;
        static bool watchingLoads;
        static IEnumerable<Type> AllTypes()
        {
            if (allTypes != null) return allTypes;
            if (!watchingLoads) { watchingLoads = true; AppDomain.CurrentDomain.AssemblyLoad += (s, e) => allTypes = null; }
            var entry = Assembly.GetEntryAssembly();
            var asms = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft") && !a.FullName.StartsWith("xunit") && !a.FullName.StartsWith("netstandard"))
                .OrderBy(a => a == entry || a.GetName().Name == "Game" ? 0 : 1);
            var list = new List<Type>();
            foreach (var a in asms)
            {
                try { list.AddRange(a.GetTypes()); }
                catch (ReflectionTypeLoadException e) { list.AddRange(e.Types.Where(x => x != null)); }
            }
            return allTypes = list;
        }
        internal static Type FindType(string name) => AllTypes().FirstOrDefault(x => x.FullName == name) ?? AllTypes().FirstOrDefault(x => x.Name == name);
        internal static bool IsGameType(Type t) => t.Assembly != typeof(EngineHost).Assembly && !t.Assembly.FullName.StartsWith("System") && !t.Assembly.FullName.StartsWith("LitJson");
        static object SafeGet(FieldInfo f) { try { return f.GetValue(null); } catch { return null; } }
        internal static Type PrefabComponentFor(string name)
        {
            bool Usable(Type x) => typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters && IsGameType(x);
            return AllTypes().FirstOrDefault(x => x.Name == name && Usable(x))
                ?? AllTypes().FirstOrDefault(x => Usable(x) && x.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                       .Any(f => (f.Name == "Name" || f.Name == "c_name") && f.FieldType == typeof(string) && (f.IsLiteral ? f.GetRawConstantValue() : SafeGet(f)) as string == name));
        }
    }
}
namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal static IEnumerable<Component> LiveComponents() => live.ToArray();
    }
}
