// Stand-in for the Unity player loop (not a UnityEngine type): the host API the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds one Frame() advances Time.time by.</summary>
        public static float DeltaTime = 0.05f;
        /// <summary>Scene table: scene name -> builds the scene's objects. Filled by the player.</summary>
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string CurrentScene { get; private set; } = "";
        /// <summary>File PlayerPrefs are kept in.</summary>
        public static string PlayerPrefsPath = "PlayerPrefs.txt";

        internal static readonly List<GameObject> objects = new List<GameObject>();   // the scene, in creation order
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static string pendingLoad;
        internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();

        // ------------------------------------------------------------------ frame
        /// <summary>The thread that runs the frames. The engine's objects belong to it: called from another thread
        /// (a finalizer), Destroy and SetActive do nothing, as the engine refuses them there. Not logged: finalizers
        /// also run at exit, when the console may be gone.</summary>
        static int mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;

        internal static bool OffMainThread() => System.Threading.Thread.CurrentThread.ManagedThreadId != mainThread;

        /// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, FixedUpdate, OnGUI, destroys, level load.</summary>
        public static void Frame()
        {
            // the frame thread's context while the frame runs (the host's own, e.g. a test runner's, between frames)
            var outer = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            try { RunFrame(); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(outer); }
        }

        /// <summary>The frame thread's context: the scripts' asynchronous work posts its callbacks to the frame loop.</summary>
        static readonly UnitySynchronizationContext context = new UnitySynchronizationContext();

        static void RunFrame()
        {
            mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            Time.Advance(DeltaTime);
            foreach (var b in behaviours.ToArray()) EnsureStarted(b);
            Pass("Update");
            RunCoroutines();
            context.Exec();
            RunInvokes();
            Pass("LateUpdate");
            // FixedUpdate runs exactly once per frame, after LateUpdate; Unity runs it before
            // Update, on its own fixed timestep, so zero or several times in one frame.
            Pass("FixedUpdate");

            // Each live behaviour's OnGUI runs once per frame here; Unity calls OnGUI several
            // times a frame, once for each GUI event such as layout and repaint.
            GuiRecorder.BeginPass();
            try
            {
                foreach (var b in behaviours.ToArray())
                {
                    var onGui = Live(b) ? Find(b.GetType(), "OnGUI", 0) : null;
                    if (onGui == null) continue;
                    EnsureStarted(b);
                    if (Live(b)) Run(b, onGui, null);
                }
            }
            finally { GuiRecorder.EndPass(); }

            foreach (var d in destroys.ToArray())
                if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingLoad != null)
            {
                string name = pendingLoad; pendingLoad = null;
                LoadScene(name);
                foreach (var op in pendingOps) op.isDone = true;
                pendingOps.Clear();
            }
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.isActiveAndEnabled;

        static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !Live(b)) return;
            b.started = true;
            Call(b, "Start");
        }

        static void Pass(string method)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, method);
        }

        // ------------------------------------------------------------------ scenes
        /// <summary>Loads a scene at once: destroys every root object, then builds the scene.</summary>
        public static void LoadScene(string name)
        {
            if (name == null || !Scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Level '{name}' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            CurrentScene = name;
            Application.loadedLevelName = name;
            build?.Invoke();
        }

        internal static void RequestLoad(string name) => pendingLoad = name;

        /// <summary>Clears every object, time, input, pending loads/destroys and the scene (for tests).</summary>
        public static void Reset()
        {
            mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingOps.Clear();
            pendingLoad = null; CurrentScene = ""; heldWakes = null; context.Clear();
            Application.loadedLevelName = ""; Application.quitRequested = false;
            Time.Reset(); Input.Reset(); Screen.Reset();
            GuiRecorder.Reset();
        }

        // ------------------------------------------------------------------ input
        /// <summary>Presses a key (or KeyCode.Mouse0, Mouse1) for the next frame: GetKeyDown/GetKey/GetMouseButtonDown see it once,
        /// and the next GUI pass's key event.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); GuiRecorder.PressKey(key); }

        // ------------------------------------------------------------------ placeholders
        /// <summary>A blank placeholder of an engine type (GameObject, component, texture, material, clip...), named `name`.
        /// Placeholder GameObjects make missing children/components blank when looked up.</summary>
        public static object Blank(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return BlankObject(name);
            if (typeof(Component).IsAssignableFrom(type)) return BlankComponent(BlankObject(name), type);
            object o = Activator.CreateInstance(type, true);
            if (o is Object uo) uo.name = name;
            return o;
        }

        static GameObject BlankObject(string name) => new GameObject(name, true) { placeholder = true };

        internal static Component BlankComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            return go.AddComponent(type);
        }

        internal static Transform BlankChild(Transform parent, string path)
        {
            Transform t = parent;
            foreach (var part in path.Split('/'))
            {
                Transform next = t.FindRaw(part);
                if (next == null)
                {
                    var go = new GameObject(part, true) { placeholder = true };
                    go.transform.SetParentRaw(t);
                    if (parent.gameObject.inScene) Register(go);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        // ------------------------------------------------------------------ object registry
        /// <summary>One line of the placeholder art's tree syntax (a bundle prefab's children, the player's scene files):
        /// `Name [@Tag] [: Component, ...]`, indented under its parent; components is null without a ':'.</summary>
        public static (int indent, string name, string tag, string components) ParseTreeLine(string raw)
        {
            int indent = raw.Length - raw.TrimStart().Length;
            string line = raw.Trim(), comps = null, tag = null;
            int colon = line.IndexOf(':');
            if (colon >= 0) { comps = line.Substring(colon + 1); line = line.Substring(0, colon).Trim(); }
            int at = line.IndexOf(" @");
            if (at >= 0) { tag = line.Substring(at + 2).Trim(); line = line.Substring(0, at).Trim(); }
            return (indent, line, tag, comps);
        }

        /// <summary>The scene's live objects, in creation order (for the player's listings).</summary>
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed).ToArray();

        internal static void Register(GameObject go)
        {
            if (go.inScene) return;
            go.inScene = true;
            objects.Add(go);
        }
        internal static void Unregister(GameObject go) => objects.Remove(go);

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (mb.registered) return;
            mb.registered = true;
            behaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static List<MonoBehaviour> heldWakes;

        /// <summary>While a scene loads: objects become active without their scripts waking; ReleaseWakes then runs
        /// every Awake/OnEnable in order, once the whole scene is in place (as a loaded scene wakes).</summary>
        public static void HoldWakes() => heldWakes = heldWakes ?? new List<MonoBehaviour>();

        public static void ReleaseWakes()
        {
            var held = heldWakes;
            heldWakes = null;
            if (held == null) return;
            foreach (var mb in held)
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (heldWakes != null) { if (!heldWakes.Contains(mb)) heldWakes.Add(mb); return; }
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true; Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
            if (stopCoroutines) foreach (var c in mb.coroutines.ToArray()) c.Stop();
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.registered && !mb.destroyed) { if (nowActive) Wake(mb); else Sleep(mb, true); }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
        {
            if (!mb.registered || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (enabled) Wake(mb); else Sleep(mb, false);
        }

        // ------------------------------------------------------------------ destroy
        internal static void ScheduleDestroy(Object obj, float due) => destroys.Add((obj, due));

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is MonoBehaviour mb)
            {
                if (mb.registered && mb.awoken)
                {
                    Sleep(mb, true);
                    Call(mb, "OnDestroy");
                }
                foreach (var c in mb.coroutines.ToArray()) c.Stop();
                invokes.RemoveAll(i => i.mb == mb);
                behaviours.Remove(mb);
            }
            // A Transform is destroyed by destroying its whole GameObject; Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (obj is Transform t && t.gameObject != null && !t.gameObject.destroyed) { DestroyNow(t.gameObject); return; }
            obj.DoDestroy();
        }

        // ------------------------------------------------------------------ coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (Ready(c)) Step(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return false;
            if (Time.frameCount <= c.waitFrame) return false;
            switch (c.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeTime - 1e-4f;
                case Coroutine other: return other.done;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.Stop(); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = y;
                c.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                return;
            }
        }

        // ------------------------------------------------------------------ Invoke
        internal static void AddInvoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time, Time.frameCount));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.time + 1e-4f || i.frame >= Time.frameCount) continue;
                invokes.Remove(i);
                if (i.mb.destroyed) continue;
                var m = Find(i.mb.GetType(), i.method, 0);
                if (m == null) Debug.LogError($"Trying to Invoke method: {i.mb.GetType().Name}.{i.method} couldn't be called.");
                else Run(i.mb, m, null);
            }
        }

        // ------------------------------------------------------------------ message calls by reflection
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived method `name` with `argc` parameters, of any visibility.</summary>
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition) { m = x; break; }
            return methodCache[key] = m;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name, 0);
            if (m != null) Run(mb, m, null);
        }

        static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(mb, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                if (e.InnerException.GetType().Name != "ExitGUIException") Debug.LogException(e.InnerException);
                return;
            }
            // Unlike Unity, which refuses Awake and Update as coroutines, any method called here
            // that returns an IEnumerator is started as one.
            if (r is IEnumerator routine) StartCoroutine(mb, routine, m.Name);
        }

        /// <summary>SendMessage: calls `name` on mb with value when it takes one parameter. False when mb has no such method.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            var m1 = Find(mb.GetType(), name, 1);
            var m0 = Find(mb.GetType(), name, 0);
            if (m1 != null && (value != null || m0 == null))
            {
                Type pt = m1.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(arg))
                {
                    try { arg = Convert.ChangeType(arg, pt); }
                    catch { if (m0 == null) { Debug.LogError($"Failed to call function {name} of class {mb.GetType().Name}: wrong argument type"); return true; } m1 = null; }
                }
                if (m1 != null) { Run(mb, m1, new[] { arg }); return true; }
            }
            if (m0 != null) { Run(mb, m0, null); return true; }
            return false;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            var m = value != null ? Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0) : Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            try { return (IEnumerator)m.Invoke(mb, args); }
            catch (TargetInvocationException e) when (e.InnerException != null) { Debug.LogException(e.InnerException); return null; }
        }
    }
}
