// A stand-in for Unity: not a Unity type, but the host's side of the stand-in. It holds the loaded
// scene, sends the engine's messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy, ...), runs coroutines and frames of simulated time, and loads scenes through the
// builders the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<double, Object>> timedDestroy = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly List<MonoBehaviour> frame = new List<MonoBehaviour>();
        static string pendingScene;

        /// <summary>Length of one frame in seconds of real (unscaled) time.</summary>
        public static float FrameSeconds = 0.02f;
        /// <summary>True after Application.Quit, unless it was cancelled.</summary>
        public static bool Quitting { get; set; }
        /// <summary>Name of the loaded scene.</summary>
        public static string CurrentScene { get; private set; }
        /// <summary>All GameObjects of the loaded scene, inactive ones too, in creation order.</summary>
        public static ReadOnlyCollection<GameObject> Objects { get { return objects.AsReadOnly(); } }
        // True while a scene builder runs: objects made then get their messages after it returns.
        internal static bool Building { get; private set; }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Takes an object and its children out of the scene: a prefab to Instantiate from.
        /// Made in a scene builder, it never gets messages.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            foreach (GameObject g in Tree(prefab))
            {
                g.isAsset = true;
                objects.Remove(g);
            }
            return prefab;
        }

        /// <summary>Unloads the current scene and builds the named one at once.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Console.WriteLine("Scene '" + name + "' is not in the build");
                return;
            }
            Unload();
            CurrentScene = name;
            Building = true;
            try { build(); }
            finally { Building = false; }
            List<GameObject> built = new List<GameObject>(objects);
            foreach (GameObject g in built)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (MonoBehaviour mb in Behaviours(g))
                        if (!mb.awoken)
                        {
                            mb.awoken = true;
                            Call(mb, "Awake");
                        }
            foreach (GameObject g in built)
                foreach (MonoBehaviour mb in Behaviours(g)) mb.Refresh();
        }

        internal static void RequestScene(string name)
        {
            if (!builders.ContainsKey(name))
                Console.WriteLine("Scene '" + name + "' is not in the build");
            else
                pendingScene = name;
        }

        static void Unload()
        {
            List<GameObject> old = new List<GameObject>(objects);
            foreach (GameObject g in old)
                foreach (MonoBehaviour mb in Behaviours(g))
                    if (mb.live)
                    {
                        mb.live = false;
                        Call(mb, "OnDisable");
                    }
            foreach (GameObject g in old)
                foreach (MonoBehaviour mb in Behaviours(g))
                    if (mb.awoken) Call(mb, "OnDestroy");
            foreach (GameObject g in old) MarkDestroyed(g);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            pendingScene = null;
        }

        /// <summary>Runs one frame: Start, 2D touches, Update, coroutines, LateUpdate, then destroys and scene loads.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.now += Time.deltaTime;

            List<MonoBehaviour> all = frame;
            all.Clear();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in all)
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // Physics runs here once per frame, after Start and before Update, and no script ever
            // gets FixedUpdate. Unity steps physics and sends FixedUpdate at a fixed timestep,
            // zero or more times per frame, before Update.
            Physics2D.Simulate();
            foreach (MonoBehaviour mb in all)
                if (mb.live && mb.started) Tick(mb, false);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Time.frameCount >= c.readyFrame && Time.now + 1e-6 >= c.readyTime
                    && (c.waitingFor == null || c.waitingFor.done))
                    Advance(c);
            foreach (MonoBehaviour mb in all)
                if (mb.live && mb.started) Tick(mb, true);

            for (int i = 0; i < timedDestroy.Count; i++)
                if (timedDestroy[i].Key <= Time.now + 1e-6)
                {
                    pendingDestroy.Add(timedDestroy[i].Value);
                    timedDestroy.RemoveAt(i--);
                }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for this many seconds of real (unscaled) simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames && !Quitting; i++) Step();
        }

        /// <summary>Calls a message (OnMouseDown and the like) on every enabled script of an object.</summary>
        public static void SendMessage(GameObject target, string message)
        {
            foreach (MonoBehaviour mb in Behaviours(target))
                if (mb.enabledSelf) Call(mb, message);
        }
        /// <summary>The same with one argument (OnCollisionStay2D and the like).</summary>
        public static void SendMessage(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours(target))
                if (mb.enabledSelf) Call(mb, message, arg);
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void SendToAll(string message)
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in objects) all.AddRange(Behaviours(g));
            foreach (MonoBehaviour mb in all)
                if (mb.live) Call(mb, message);
        }

        internal static List<MonoBehaviour> Behaviours(GameObject g)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in g.components)
                if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform t in list[i].transform.children) list.Add(t.owner);
            return list;
        }

        internal static void RefreshTree(GameObject root)
        {
            if (Building) return;
            foreach (GameObject g in Tree(root))
                foreach (MonoBehaviour mb in Behaviours(g)) mb.Refresh();
        }

        // Calls a message method of the script's class chain, of any access level; methods only.
        internal static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Message(mb.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
                if (routine != null && mb.owner.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
        }

        // Update and LateUpdate, called each frame through delegates made once per script.
        static void Tick(MonoBehaviour mb, bool late)
        {
            if (!mb.bound)
            {
                mb.bound = true;
                mb.update = Bind(mb, "Update");
                mb.lateUpdate = Bind(mb, "LateUpdate");
            }
            Action a = late ? mb.lateUpdate : mb.update;
            if (a == null) return;
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        static Action Bind(MonoBehaviour mb, string message)
        {
            MethodInfo m = Message(mb.GetType(), message, 0);
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            return () => Call(mb, message);
        }

        static MethodInfo Message(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            string key = name + "/" + argCount;
            MethodInfo found;
            if (byName.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            byName[key] = found;
            return found;
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            return coroutines.FindAll(c => ReferenceEquals(c.owner, owner));
        }

        // Runs a coroutine up to its next wait. A nested IEnumerator runs inside it at once.
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    StopCoroutine(c);
                    return;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) StopCoroutine(c);
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator)
                {
                    c.stack.Push((IEnumerator)wait);
                    continue;
                }
                // Any other yielded value waits for the next frame's coroutine pass after Update,
                // whether it is null or a WaitForEndOfFrame. Unity resumes WaitForEndOfFrame at
                // the end of the same frame.
                c.readyFrame = Time.frameCount + 1;
                c.readyTime = wait is WaitForSeconds ? Time.now + ((WaitForSeconds)wait).seconds : 0;
                c.waitingFor = wait as Coroutine;
                return;
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0) timedDestroy.Add(new KeyValuePair<double, Object>(Time.now + t, obj));
            else pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                Transform t = g.transform;
                if (t.parentT != null) t.parentT.children.Remove(t);
                t.parentT = null;
                List<GameObject> tree = Tree(g);
                foreach (GameObject o in tree)
                    foreach (MonoBehaviour mb in Behaviours(o)) Disable(mb);
                foreach (GameObject o in tree)
                    foreach (MonoBehaviour mb in Behaviours(o))
                        if (mb.awoken) Call(mb, "OnDestroy");
                foreach (GameObject o in tree)
                {
                    MarkDestroyed(o);
                    objects.Remove(o);
                }
                return;
            }
            Component c = obj as Component;
            if (c is Transform)
            {
                Console.Error.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c is MonoBehaviour)
            {
                MonoBehaviour mb = (MonoBehaviour)c;
                Disable(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if (c != null) c.owner.components.Remove(c);
            obj.destroyed = true;
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            mb.StopAllCoroutines();
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }
    }
}
