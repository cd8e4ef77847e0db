// Stand-in for the Unity engine's player loop (frames, coroutines, yield instructions, end-of-frame destroy), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>
    /// Only isDone is offered, and it turns true only when this code sets m_Done; Unity's
    /// AsyncOperation also reports progress and raises a completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_WaitUntil;
        internal int m_LastFrame;
        internal bool m_Done;
    }

    /// <summary>Non-Unity: the player's frame loop.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<float, Action>> s_Posted = new List<KeyValuePair<float, Action>>();
        internal static readonly List<Networking.IRequest> s_Requests = new List<Networking.IRequest>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>Web requests sent and not yet handed back to the code.</summary>
        public static int PendingRequests { get { return s_Requests.Count; } }

        /// <summary>One frame: advance Time; hand back finished web requests (waiting up to one frame of
        /// wall-clock time for those in flight); run DOTween tweens, delayed calls (vp_Timer, Social),
        /// Start/Update of active MonoBehaviours, coroutines; then end-of-frame Destroy.</summary>
        public static void Frame()
        {
            Time.Advance();
            Networking.Http.Apply(s_Requests, Time.deltaTime);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            RunPosted();
            RunBehaviours();
            // As in Unity, coroutines (a finished web request's included) resume after the Updates.
            RunCoroutines();
            foreach (var d in s_Destroy.ToArray())
                if (d.Value <= Time.time + 1e-4f) { s_Destroy.Remove(d); Object.DestroyNow(d.Key); }
        }

        /// <summary>Clears scene objects, coroutines, tweens, timers, requests, time, the asset cache and
        /// the PlayerPrefs cache (so a test can start the program again in one process).</summary>
        public static void Reset()
        {
            foreach (var go in s_Roots.ToArray()) Safe(() => Object.DestroyNow(go));
            foreach (var o in Resources.s_Cache.Values) Safe(() => Object.DestroyNow(o));
            s_Roots.Clear(); s_Behaviours.Clear(); UI.Toggle.s_All.Clear(); s_Coroutines.Clear(); s_Destroy.Clear(); s_Posted.Clear(); s_Requests.Clear();
            DG.Tweening.DOTween.Clear();
            Resources.s_Cache.Clear();
            Time.Reset();
            PlayerPrefs.ClearCache();
            AndroidJavaObject.s_Clipboard = "";
            UniWebView.s_Views.Clear();
        }

        /// <summary>Rewrites an http(s) URL to $SERVER_URL's scheme, host and port (path and query kept).</summary>
        public static string RewriteUrl(string url)
        {
            string server = Environment.GetEnvironmentVariable("SERVER_URL");
            if (string.IsNullOrEmpty(server) || url == null) return url;
            if (!Uri.TryCreate(url, UriKind.Absolute, out var u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
            var s = new Uri(server);
            return s.GetLeftPart(UriPartial.Authority) + u.PathAndQuery;
        }

        internal static void Safe(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void QueueDestroy(Object obj, float due) { s_Destroy.Add(new KeyValuePair<Object, float>(obj, due)); }
        internal static void Post(float due, Action a) { s_Posted.Add(new KeyValuePair<float, Action>(due, a)); }

        static void RunPosted()
        {
            foreach (var p in s_Posted.ToArray())
                if (p.Key <= Time.time + 1e-4f) { s_Posted.Remove(p); Safe(p.Value); }
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            s_Behaviours.Add(mb);
            // Awake runs at once even when the GameObject is inactive, and no OnEnable follows;
            // Unity holds Awake back until the object is first active and sends OnEnable right
            // after it.
            CallMessage(mb, "Awake");
        }

        internal static void CallMessage(MonoBehaviour mb, string method)
        {
            var type = mb.GetType();
            string key = type.FullName + "." + method;
            if (!s_Methods.TryGetValue(key, out var m))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Methods[key] = m;
            }
            // The return value is dropped, so a Start (or other message) written to return
            // IEnumerator only builds its enumerator and none of its body runs, unlike Unity,
            // which runs such a Start as a coroutine.
            if (m != null) Safe(() => m.Invoke(mb, null));
        }

        static bool InScene(Component c)
        {
            var root = c.transform.root.m_GameObject;
            return s_Roots.Contains(root);
        }

        static void RunBehaviours()
        {
            foreach (var mb in s_Behaviours.ToArray())
            {
                if (!mb || !mb.isActiveAndEnabled || !InScene(mb)) continue;
                if (!mb.m_Started) { mb.m_Started = true; CallMessage(mb, "Start"); }
                if (mb) CallMessage(mb, "Update");
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c)
        {
            if (c.m_Owner != owner || !s_Coroutines.Remove(c)) return;
            c.m_Done = true;
        }

        static void RunCoroutines()
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Done) { s_Coroutines.Remove(c); continue; }
                if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
                if (c.m_LastFrame == Time.frameCount || !Ready(c)) continue;
                Step(c);
                if (c.m_Done) s_Coroutines.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.m_Wait;
            if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil - 1e-4;
            if (w is AsyncOperation op) return op.isDone;
            if (w is Coroutine co) return co.m_Done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            return true;
        }

        static void Step(Coroutine c)
        {
            c.m_LastFrame = Time.frameCount;
            while (true)
            {
                if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.m_Done = true; return; }
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { c.m_Stack.Push(ie); continue; }
                c.m_Wait = y;
                if (y is WaitForSeconds ws) c.m_WaitUntil = Time.time + ws.m_Seconds;
                if (y is Coroutine co && co.m_Done) continue;
                return;
            }
        }
    }
}
