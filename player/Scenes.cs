// The scene table: which of the project's scripts each scene holds, and the blank objects standing in for its art.
// Scenes themselves are not written: each script is found by name in the Game assembly when the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    internal sealed class SceneDef
    {
        public string Name;
        public List<string> Scripts = new List<string>();
    }

    internal static class Scenes
    {
        /// <summary>Reads `SceneName: Script1, Script2` lines (# comments) into EngineHost.Scenes.</summary>
        static string Dir;

        public static void Load(string path)
        {
            Dir = Path.GetDirectoryName(Path.GetFullPath(path));
            int n = 0;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                n++;
                string line = StripComment(rawLine).Trim();
                if (line.Length == 0) continue;
                int colon = line.IndexOf(':');
                if (colon <= 0) { Output.Say($"[player] {path}:{n}: not a scene line: {line}"); continue; }
                var def = new SceneDef { Name = line.Substring(0, colon).Trim() };
                def.Scripts.AddRange(SplitTop(line.Substring(colon + 1)).Where(s => s.Length > 0));
                EngineHost.Scenes[def.Name] = () => Build(def);
            }
        }

        static string StripComment(string line)
        {
            int hash = line.IndexOf('#');
            return hash >= 0 ? line.Substring(0, hash) : line;
        }

        /// <summary>Builds a scene: its blank art objects (scenes/NAME.txt), then each script on its own object with its unset public
        /// fields filled as a scene would have them; the scripts wake (Awake/OnEnable) once all are in place.</summary>
        static void Build(SceneDef def)
        {
            var art = new Dictionary<string, GameObject>();
            var placed = new List<GameObject>();
            var scripts = new List<Component>();
            settings = new Dictionary<Component, Dictionary<string, string>>();
            string tree = Path.Combine(Dir ?? ".", "scenes", def.Name + ".txt");
            if (File.Exists(tree)) BuildTree(tree, art, placed, scripts);
            foreach (var spec in def.Scripts)
            {
                string scriptName = Spec(spec, out var sets);
                Type t = GameTypes.Behaviour(scriptName);
                if (t == null) { Output.Say($"[player] scene {def.Name}: script {scriptName} is not in the build, skipped"); continue; }
                var go = new GameObject(scriptName);
                go.SetActive(false);             // no Awake until the fields are set, as in a loaded scene
                var mb = go.AddComponent(t);
                scripts.Add(mb);
                settings[mb] = sets;
                placed.Add(go);
            }
            foreach (var mb in scripts)
            {
                FillFields(mb, art);
                if (settings.TryGetValue(mb, out var sets)) SetFields(mb, sets);
            }
            EngineHost.HoldWakes();
            foreach (var go in placed) go.SetActive(true);
            EngineHost.ReleaseWakes();
        }

        /// <summary>The scene's objects from scenes/NAME.txt, one a line, children indented under their parent:
        /// `Name [@Tag] [: Component, Component]`. Components are the project's scripts or engine/plug-in types by name.
        /// The objects are blank placeholders standing in for the art; the scripts on them wake with the scene's others.</summary>
        static void BuildTree(string path, Dictionary<string, GameObject> art, List<GameObject> placed, List<Component> scripts)
        {
            var stack = new List<(int indent, GameObject go)>();
            int n = 0;
            foreach (var rawLine in File.ReadAllLines(path))
            {
                n++;
                string text = StripComment(rawLine);
                if (text.Trim().Length == 0) continue;
                var (indent, line, tag, comps) = EngineHost.ParseTreeLine(text);
                var go = (GameObject)UnityEngine.Object.Instantiate((GameObject)EngineHost.Blank(typeof(GameObject), line));
                go.name = line;
                if (tag != null) go.tag = tag;
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                if (stack.Count > 0) go.transform.parent = stack[stack.Count - 1].go.transform;
                stack.Add((indent, go));
                if (!art.ContainsKey(line)) art[line] = go;
                if (comps == null) continue;
                foreach (var spec in SplitTop(comps).Where(x => x.Length > 0))
                {
                    string c = Spec(spec, out var sets);
                    bool off = c.StartsWith("-");     // `-Name`: the component's checkbox is off in the scene
                    if (off) { c = c.Substring(1); sets["enabled"] = "false"; }
                    Type t = GameTypes.Behaviour(c) ?? EngineType(c);
                    if (t == null) { Output.Say($"[player] {path}:{n}: no component type {c}, skipped"); continue; }
                    if (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(GameObject).Assembly)
                    {
                        if (go.activeSelf) { go.SetActive(false); placed.Add(go); }
                        var mb = go.AddComponent(t);
                        scripts.Add(mb);
                        settings[mb] = sets;
                    }
                    else
                    {
                        var comp = go.GetComponent(t) ?? go.AddComponent(t);
                        if (sets.Count > 0) SetFields(comp, sets);
                    }
                }
            }
        }

        static Dictionary<Component, Dictionary<string, string>> settings;

        /// <summary>Splits on commas outside parentheses.</summary>
        static IEnumerable<string> SplitTop(string text)
        {
            int depth = 0, start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0)) { yield return text.Substring(start, i - start).Trim(); start = i + 1; }
                else if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
            }
        }

        /// <summary>`Script(Field=Value, ...)`: the script's name, and the values the scene gives its public fields.</summary>
        static string Spec(string spec, out Dictionary<string, string> sets)
        {
            sets = new Dictionary<string, string>();
            int open = spec.IndexOf('(');
            if (open < 0 || !spec.EndsWith(")")) return spec.Trim();
            foreach (var kv in spec.Substring(open + 1, spec.Length - open - 2).Split(','))
            {
                int eq = kv.IndexOf('=');
                if (eq > 0) sets[kv.Substring(0, eq).Trim()] = kv.Substring(eq + 1).Trim();
            }
            return spec.Substring(0, open).Trim();
        }

        static void SetFields(Component script, Dictionary<string, string> sets)
        {
            foreach (var kv in sets)
            {
                var f = script.GetType().GetField(kv.Key, BindingFlags.Instance | BindingFlags.Public);
                var prop = f == null ? script.GetType().GetProperty(kv.Key, BindingFlags.Instance | BindingFlags.Public) : null;
                Type type = f?.FieldType ?? (prop != null && prop.CanWrite ? prop.PropertyType : null);
                if (type == null) { Output.Say($"[player] {script.GetType().Name} has no public field {kv.Key}"); continue; }
                // `=null`: a reference the scene left empty (not given a blank)
                object value = kv.Value == "null" && !type.IsValueType ? null
                    : type.IsEnum ? Enum.Parse(type, kv.Value)
                    : Convert.ChangeType(kv.Value, type, System.Globalization.CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(script, value); else prop.SetValue(script, value);
            }
        }

        static Type EngineType(string name) =>
            typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>What the scene file would have given a script's unset public fields: a blank placeholder for an
        /// engine/plug-in object type (or the scene's art object of that name), an empty array or list, "" for a string.</summary>
        static void FillFields(Component script, Dictionary<string, GameObject> art)
        {
            for (Type t = script.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object value = f.GetValue(script);
                    if (value != null && !(value is UnityEngine.Object uo && uo == null)) continue;
                    object fill = FieldValue(f.FieldType, f.Name, art);
                    if (fill != null) f.SetValue(script, fill);
                }
        }

        static bool IsEngineObject(Type t) =>
            typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly;

        static object FieldValue(Type ft, string name, Dictionary<string, GameObject> art)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 && !ft.GetElementType().IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (!IsEngineObject(ft)) return null;    // the project's own script types stay unset
            if (art.TryGetValue(name, out var go))
            {
                if (ft == typeof(GameObject)) return go;
                if (typeof(Component).IsAssignableFrom(ft)) return go.GetComponent(ft);
            }
            try { return EngineHost.Blank(ft, name); }
            catch (Exception e) { Output.Say($"[player] no blank {ft.Name} for field {name}: {e.Message}"); return null; }
        }
    }

    /// <summary>The project's types, looked up by name in the Game assembly.</summary>
    internal static class GameTypes
    {
        static Type[] types;

        public static Type[] All
        {
            get
            {
                if (types != null) return types;
                try { types = Assembly.Load("Game").GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                catch (Exception e) { Output.Say("[player] the Game assembly can't be loaded: " + e.Message); return types = new Type[0]; }
                return types;
            }
        }

        /// <summary>A MonoBehaviour of the project by name.</summary>
        public static Type Behaviour(string name) =>
            All.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>A type by name, FullName or nested name written with dots (MessageStruct.PlayerList).</summary>
        public static List<Type> Named(string name)
        {
            var exact = All.Where(t => t.FullName == name || t.FullName.Replace('+', '.') == name).ToList();
            if (exact.Count > 0) return exact;
            return All.Where(t => t.Name == name).ToList();
        }
    }
}
