// Stand-in for UnityEngine's GameObject: a named, tagged, (in)active holder of components with a Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool placeholder;       // a blank standing in for missing art (EngineHost.Blank and its clones)
        internal bool inScene;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { EngineHost.Register(this); }
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            _transform = new Transform();
            _transform.Attach(this);
            this.components.Add(_transform);
        }
        // Copy constructor used by Instantiate (the caller registers the copy).
        internal GameObject(GameObject src, bool copy) : this(src.name, true)
        {
            tag = src.tag; layer = src.layer; activeSelfFlag = src.activeSelfFlag; placeholder = src.placeholder;
            hideFlags = src.hideFlags;
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        // ---- activation ----
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            // Called off the main thread, SetActive does nothing here; Unity instead throws when
            // SetActive is called from another thread.
            if (activeSelfFlag == value || EngineHost.OffMainThread()) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in _transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // ---- components ----
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder object a missing component comes back as a blank one made by
            // EngineHost, while Unity gives null; GetComponentInChildren below does the same.
            return placeholder ? EngineHost.BlankComponent(this, type) : null;
        }
        public Component GetComponent(string type)
        {
            Type t = FindType(type);
            return t == null ? null : GetComponent(t);
        }
        /// <summary>
        /// This is internal here, so game code cannot call it, whereas Unity's
        /// GetComponents&lt;T&gt; is public.
        /// </summary>
        internal T[] GetComponents<T>() where T : Component => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
        public Component GetComponentInChildren(Type type)
        {
            foreach (var go in SelfAndDescendants(false))
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return placeholder ? EngineHost.BlankComponent(this, type) : null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component =>
            SelfAndDescendants(includeInactive).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && _transform.parent != null) yield break;
            yield return this;
            foreach (Transform child in _transform.children.ToArray())
            {
                if (child.gameObject.destroyed || (!includeInactive && !child.gameObject.activeSelfFlag)) continue;
                foreach (var g in child.gameObject.SelfAndDescendants(includeInactive)) yield return g;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb && inScene) EngineHost.RegisterBehaviour(mb);
            return c;
        }

        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name))
                .OrderBy(x => x.Namespace == "UnityEngine" ? 1 : 0).FirstOrDefault();
            return typeCache[name] = t;
        }
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        // ---- shortcuts (Unity 4 style properties) ----
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && EngineHost.CallMessage(mb, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            bool rooted = name.StartsWith("/");
            string first = path.Split('/')[0];
            string rest = path.Length > first.Length ? path.Substring(first.Length + 1) : null;
            var objects = EngineHost.objects;
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.destroyed || go.name != first || !go.activeInHierarchy) continue;
                if (rooted && go._transform.parent != null) continue;
                if (rest == null) return go;
                Transform t = go._transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws for a tag the
        /// project does not define.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal override void DoDestroy()
        {
            foreach (Transform child in _transform.children.ToArray()) EngineHost.DestroyNow(child.gameObject);
            foreach (var c in components.ToArray()) if (!(c is Transform)) EngineHost.DestroyNow(c);
            _transform.SetParentRaw(null);
            base.DoDestroy();
            _transform.destroyed = true;
            EngineHost.Unregister(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
