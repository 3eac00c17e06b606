// Stand-in for the Unity editor's part: a component's context-menu tool ([ContextMenu]) run as the editor runs it, on an object of
// the running scene or on a prefab the editor opens (its placeholder, with its view data); only in the editor's session (started with
// --editor), whose files (saved values, written configs) go to the editor's own folder, the data folder's editor/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>True when the program was started as the editor (--editor): `tool` runs, and Application.persistentDataPath is the editor's folder.</summary>
        public static bool Editor;
        /// <summary>True while a tool runs: Application.isEditor, and Application.dataPath is the editor's project folder (the editor's folder).</summary>
        internal static bool Editing;
        // The prefabs the editor has opened: their objects are no part of the play (no lifecycle), and `show` and paths reach them.
        static readonly List<GameObject> editStage = new List<GameObject>();
        static IEnumerable<GameObject> EditedObjects() => editStage.Where(Object.Alive).SelectMany(g => g.Walk(true));

        /// <summary>`tool Class.Method [PATH]`: the context-menu item Method of the Class component on the object at PATH, else on the
        /// prefab that PATH starts with (opened in the editor), else on the prefab named after the class.</summary>
        static void Tool(string rest)
        {
            if (!Editor) { Console.Error.WriteLine("tool: the editor's tools run only in the editor (start it with --editor)"); return; }
            var parts = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            int dot = parts[0].LastIndexOf('.');
            var t = dot > 0 ? FindType(parts[0].Substring(0, dot)) : null;
            var m = t == null || !typeof(Component).IsAssignableFrom(t) ? null : t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == parts[0].Substring(dot + 1) && x.GetParameters().Length == 0 && x.GetCustomAttributes(true).Any(a => a.GetType().Name == "ContextMenuAttribute"));
            if (m == null) { Console.Error.WriteLine("tool: no context-menu item " + parts[0]); return; }
            string path = parts.Length > 1 ? parts[1].Trim() : null;
            GameObject At() => Matches(path, false).FirstOrDefault(g => g.GetComponent(t) != null);
            var target = (path == null ? Open(t.Name) : At() ?? (Matches(path, false).Any() ? null : Open(path.Trim('/').Split('/')[0]) != null ? At() : null))?.GetComponent(t);
            if (target == null) { Console.Error.WriteLine("tool: no " + t.Name + " at " + (path ?? t.Name)); return; }
            // What the tool makes in an opened prefab belongs to that prefab.
            bool stage = target.go.isAsset;
            Editing = true;
            if (stage) AssetMode++;
            try { m.Invoke(target, null); }
            catch (Exception e) { LogException(e); }
            finally { Editing = false; if (stage) AssetMode--; }
        }
        static GameObject Open(string prefab)
        {
            var g = Resources.Load<GameObject>(prefab);
            if (g != null && !editStage.Contains(g)) editStage.Add(g);
            return g;
        }
    }
}
