// Stand-in for the Unity player loop. Hosts (the start, the tests) call Engine.Step() once per
// frame and the Send* calls for device events; Engine.Reset() empties the scene as loading a new
// scene would. Script exceptions are logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step advances time by exactly this amount and runs FixedUpdate and the physics
        /// step once, unlike Unity, where frame time varies and FixedUpdate may run zero or several
        /// times a frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static int FrameCount;
        static double Now;
        public static bool QuitRequested { get; internal set; }

        class PendingInvoke
        {
            public MonoBehaviour target;
            public string method;
            public double at;
            public float repeat;
        }

        /// <summary>Runs one frame: the destroys a host event queued since the last frame, Start,
        /// FixedUpdate and the physics step, Update, invokes, coroutines, then the destroys that are due.</summary>
        public static void Step()
        {
            RunDestroys();
            FrameCount++;
            Now += FrameTime;
            Time.time = (float)Now;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Running()) if (mb.running && !mb.started) CallStart(mb);
            foreach (MonoBehaviour mb in Running()) if (mb.running) Send(mb, "FixedUpdate");
            Physics2D.Simulate(FrameTime);
            foreach (MonoBehaviour mb in Running())
            {
                if (!mb.running) continue;
                if (!mb.started) CallStart(mb);
                Send(mb, "Update");
            }
            RunInvokes();
            RunCoroutines();
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>Empties the scene: every object is destroyed with its callbacks.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            Scene.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics2D.Reset();
            Input.Reset();
            QuitRequested = false;
        }

        public static void SendFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        public static void SendPause(bool pause) { Broadcast("OnApplicationPause", pause); }

        public static void SendQuit() { Broadcast("OnApplicationQuit"); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Running()) Send(mb, message, args);
        }

        static List<MonoBehaviour> Running()
        {
            return Scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.running).ToList();
        }

        static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            Send(mb, "Start");
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message by name on one script, private ones included; an exception is
        /// logged and the caller goes on.</summary>
        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null || mb.destroyed) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && go.activeInHierarchy) Send(mb, name, arg);
        }

        /// <summary>Runs Awake, OnEnable and OnDisable as the component's active and enabled state
        /// changes.</summary>
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            bool active = !mb.destroyed && mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool run = active && mb.enabled && !mb.destroyed;
            if (run && !mb.running)
            {
                mb.running = true;
                Send(mb, "OnEnable");
            }
            else if (!run && mb.running)
            {
                mb.running = false;
                if (!mb.gameObject.activeInHierarchy || mb.destroyed) StopCoroutines(mb);
                Send(mb, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Refresh(c);
            foreach (Transform child in go.transform.children.ToList()) RefreshTree(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add((obj, Now + delay));
        }

        static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Now + 1e-6).ToList();
            destroyQueue.RemoveAll(d => d.at <= Now + 1e-6);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                Scene.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                bool wasRunning = mb.running;
                mb.running = false;
                StopCoroutines(mb);
                CancelInvokes(mb, null);
                if (wasRunning) Send(mb, "OnDisable");
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner)) co.done = true;
            coroutines.RemoveAll(c => c.owner == (object)owner);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (co.done) break;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                // Any yield other than WaitForSeconds or a nested IEnumerator resumes on the next
                // frame. Null resumes there too. In Unity, by contrast, WaitForEndOfFrame resumes
                // later in the same frame.
                if (y is WaitForSeconds w) co.resumeTime = Now + w.seconds;
                else if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                else co.resumeTime = 0;
                co.resumeFrame = FrameCount + 1;
                return;
            }
            co.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || FrameCount < co.resumeFrame || Now + 1e-6 < co.resumeTime) continue;
                if (!co.owner.gameObject.activeInHierarchy) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new PendingInvoke { target = target, method = method, at = Now + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in invokes.ToList())
            {
                if (Now + 1e-6 < inv.at || !invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.at += inv.repeat;
                else invokes.Remove(inv);
                if (inv.target.gameObject.activeInHierarchy) Send(inv.target, inv.method);
            }
        }
    }
}
