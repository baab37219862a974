// Stand-in for UnityEngine's WWW, AssetBundle and Resources: files and http read at once; placeholder bundles list asset names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>file:// urls (or plain paths) read from disk, http(s):// urls do a GET; both finish before the constructor returns.</summary>
    public class WWW
    {
        byte[] data;
        AssetBundle bundle;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                    data = new System.Net.WebClient().DownloadData(url);
                else
                    data = File.ReadAllBytes(LocalPath(url));
            }
            catch (Exception e) { error = e.Message; data = new byte[0]; Debug.LogWarning($"WWW {url}: {e.Message}"); }
        }

        internal static string LocalPath(string url)
        {
            string p = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : url;
            if (p.Length > 2 && p[0] == '/' && p[2] == ':') p = p.Substring(1);   // file:///C:/...
            return Path.GetFullPath(p);
        }

        public bool isDone => true;
        public float progress => 1f;
        public string error { get; }
        internal string text => System.Text.Encoding.UTF8.GetString(data);
        public AssetBundle assetBundle => error != null ? null : bundle ?? (bundle = new AssetBundle(url, text));
    }

    /// <summary>A placeholder bundle: a text file listing one asset a line, "name" or "name Type" (Type: an engine type name).</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Type> assets = new Dictionary<string, Type>();
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        readonly Type defaultType;

        internal AssetBundle(string url, string listing)
        {
            name = Path.GetFileNameWithoutExtension(url.TrimEnd('/'));
            defaultType = TypeFromBundleName(name.ToLowerInvariant());
            string asset = null;
            foreach (var raw in listing.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (char.IsWhiteSpace(raw[0]) && asset != null)
                {
                    // an indented line: a child object of the prefab above, `Name [@Tag] [: Component, ...]`
                    children[asset].Add(raw.TrimEnd('\r'));
                    continue;
                }
                int sp = line.LastIndexOf(' ');
                Type t = sp > 0 ? EngineType(line.Substring(sp + 1)) : null;
                asset = t != null ? line.Substring(0, sp).Trim() : line;
                assets[asset] = t;
                children[asset] = new List<string>();
            }
        }

        readonly Dictionary<string, List<string>> children = new Dictionary<string, List<string>>();

        // The prefab's listed children, indented under their parents, each a blank object with its listed tag and components.
        static void BuildChildren(GameObject root, List<string> lines)
        {
            var stack = new List<(int indent, Transform t)>();
            foreach (var raw in lines)
            {
                var (indent, line, tag, comps) = EngineHost.ParseTreeLine(raw);
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                Transform parent = stack.Count > 0 ? stack[stack.Count - 1].t : root.transform;
                Transform child = EngineHost.BlankChild(parent, line);
                if (tag != null) child.gameObject.tag = tag;
                stack.Add((indent, child));
                if (comps == null) continue;
                foreach (var c in comps.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
                {
                    Type ct = GameObject.FindType(c);
                    if (ct == null) Debug.LogWarning("bundle prefab " + root.name + ": no component type " + c);
                    else if (child.gameObject.GetComponent(ct) == null) child.gameObject.AddComponent(ct);
                }
            }
        }

        // A listing line without a type: the kind of asset the bundle's name says it holds.
        static Type TypeFromBundleName(string n) =>
            n.Contains("sound") ? typeof(AudioClip) : n.Contains("image") || n.Contains("texture") ? typeof(Texture2D)
            : n.Contains("material") ? typeof(Material) : n.Contains("animation") ? typeof(AnimationClip)
            : n.Contains("skin") ? typeof(GUISkin) : typeof(GameObject);

        static Type EngineType(string n) => typeof(Object).Assembly.GetType("UnityEngine." + n) ?? AnyType(n);
        static Type AnyType(string n) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("UnityEngine." + n) ?? a.GetType(n))
            .FirstOrDefault(t => t != null && typeof(Object).IsAssignableFrom(t));

        public bool Contains(string name) => name != null && assets.ContainsKey(name);

        /// <summary>Unity's Unload(false), the one form called: the bundle gives no more assets; those it gave stay.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Clear();
            assets.Clear();
            children.Clear();
        }

        public Object Load(string name) => Load(name, null);
        public Object Load(string name, Type type)
        {
            if (!Contains(name)) return null;
            Type t = type != null && type != typeof(Object) ? type : assets[name] ?? defaultType;
            string key = name + "|" + t.FullName;
            if (!loaded.TryGetValue(key, out var o))
            {
                loaded[key] = o = EngineHost.Blank(t, name);
                if (o is GameObject go && children[name].Count > 0) BuildChildren(go, children[name]);
            }
            return o as Object;
        }
    }

    public static class Resources
    {
        /// <summary>Everything is there: a blank texture named after the path's last part.</summary>
        public static Object Load(string path) => (Object)EngineHost.Blank(typeof(Texture2D), path.Substring(path.LastIndexOf('/') + 1));
    }
}
