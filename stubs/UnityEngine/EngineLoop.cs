// Stands in for Unity's player loop, which has no public face in Unity 4: EngineLoop.RunFrame() is
// the one entry the host (runner, tests) calls to run a frame. Like Unity it sends Awake (and
// OnEnable) when a component is added to an active object, Start before a behaviour's first
// Update, FixedUpdate in fixed steps, Update and LateUpdate on active and enabled behaviours in the
// order they were added, runs Invoke timers and coroutines, advances Time, and destroys objects at
// the end of the frame. Also here: coroutine handles and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<(Object obj, float time)> s_pendingDestroy = new List<(Object, float)>();
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static double s_lastFrameRealTime;
        private static float s_fixedTime;

        /// <summary>
        /// Runs one frame whose length is the real time since the last frame (capped by
        /// Time.maximumDeltaTime).
        /// </summary>
        public static void RunFrame()
        {
            double now = s_clock.Elapsed.TotalSeconds;
            float dt = (float)(now - s_lastFrameRealTime);
            RunFrame(dt);
        }

        /// <summary>Runs one frame of the given unscaled length in seconds.</summary>
        public static void RunFrame(float unscaledDeltaTime)
        {
            s_lastFrameRealTime = s_clock.Elapsed.TotalSeconds;
            float dt = Mathf.Clamp(unscaledDeltaTime, 0f, Time.maximumDeltaTime);
            Time.Advance(dt);

            // Start: behaviours that have not had their first Update yet.
            foreach (MonoBehaviour b in Snapshot())
                if (!b.m_started && IsLive(b) && b.isActiveAndEnabled)
                    CallStart(b);

            // FixedUpdate in fixed steps of scaled time.
            if (Time.fixedDeltaTime > 0f)
            {
                int steps = 0;
                while (s_fixedTime + Time.fixedDeltaTime <= Time.time && steps < 50)
                {
                    s_fixedTime += Time.fixedDeltaTime;
                    steps++;
                    foreach (MonoBehaviour b in Snapshot())
                        if (b.m_started && IsLive(b) && b.isActiveAndEnabled)
                            Messages.Call(b, "FixedUpdate");
                }
                if (steps == 50)
                    s_fixedTime = Time.time;
            }

            foreach (MonoBehaviour b in Snapshot())
            {
                if (!IsLive(b) || !b.isActiveAndEnabled)
                    continue;
                if (!b.m_started)
                    CallStart(b);
                Messages.Call(b, "Update");
            }

            RunInvokes();
            RunCoroutines(YieldPhase.Update);

            foreach (MonoBehaviour b in Snapshot())
                if (b.m_started && IsLive(b) && b.isActiveAndEnabled)
                    Messages.Call(b, "LateUpdate");

            RunCoroutines(YieldPhase.EndOfFrame);
            ProcessDestroys();
            Time.EndFrame();
        }

        /// <summary>
        /// The app goes to the background (true) or comes back (false): OnApplicationPause is
        /// sent to every live behaviour, as Unity does on a device.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Snapshot())
                if (IsLive(b) && b.m_awoken)
                    Messages.Call(b, "OnApplicationPause", paused);
        }

        /// <summary>
        /// Drops every object and resets time: a new empty scene (for hosts that run several
        /// sessions in one process, such as tests).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            s_fixedTime = 0f;
            Time.ResetClock();
        }

        // ---- scene bookkeeping ----

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_objects.Where(go => !go.m_destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        private static MonoBehaviour[] Snapshot()
        {
            return s_behaviours.ToArray();
        }

        private static bool IsLive(Component c)
        {
            return !c.m_destroyed && c.m_gameObject != null && !c.m_gameObject.m_destroyed;
        }

        private static void CallStart(MonoBehaviour b)
        {
            b.m_started = true;
            if (!Messages.Has(b, "Start"))
                return;
            MethodInfoCall(b, "Start");
        }

        /// <summary>Start may be a coroutine, like in Unity.</summary>
        private static void MethodInfoCall(MonoBehaviour b, string name)
        {
            System.Reflection.MethodInfo m = Messages.FindMethod(b.GetType(), name);
            try
            {
                object r = Messages.Invoke(m, b, new object[0]);
                if (r is IEnumerator)
                    b.StartCoroutine((IEnumerator)r);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
                return;
            s_behaviours.Add(b);
            if (c.m_gameObject.activeInHierarchy)
                Awaken(b);
        }

        private static void Awaken(MonoBehaviour b)
        {
            if (b.m_awoken)
                return;
            b.m_awoken = true;
            if (Messages.Has(b, "Awake"))
                MethodInfoCall(b, "Awake");
            if (!b.m_destroyed && b.enabled && b.m_gameObject.activeInHierarchy)
                Messages.Call(b, "OnEnable");
        }

        /// <summary>A new tree from Instantiate: register its behaviours, then awake them.</summary>
        internal static void OnTreeInstantiated(GameObject root)
        {
            List<MonoBehaviour> added = new List<MonoBehaviour>();
            foreach (Transform t in root.transform.SelfAndDescendants())
                foreach (Component c in t.gameObject.m_components)
                    if (c is MonoBehaviour)
                    {
                        s_behaviours.Add((MonoBehaviour)c);
                        added.Add((MonoBehaviour)c);
                    }
            foreach (MonoBehaviour b in added)
                if (!b.m_destroyed && b.m_gameObject.activeInHierarchy)
                    Awaken(b);
        }

        internal static void OnActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed || b.m_gameObject.m_isAsset)
                    continue;
                if (nowActive)
                {
                    if (!b.m_awoken)
                        Awaken(b);
                    else if (b.enabled)
                        Messages.Call(b, "OnEnable");
                }
                else
                {
                    // Unity stops the coroutines of a deactivated object.
                    b.StopAllCoroutines();
                    if (b.m_awoken && b.enabled)
                        Messages.Call(b, "OnDisable");
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour, bool enabled)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.m_awoken || b.m_gameObject == null || !b.m_gameObject.activeInHierarchy)
                return;
            Messages.Call(b, enabled ? "OnEnable" : "OnDisable");
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_pendingDestroy.Add((obj, Time.time + Mathf.Max(0f, t)));
        }

        private static void ProcessDestroys()
        {
            if (s_pendingDestroy.Count == 0)
                return;
            var due = s_pendingDestroy.Where(p => p.time <= Time.time).ToList();
            s_pendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach (var p in due)
                DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray())
                    DestroyComponent(c);
                go.transform.Detach();
                go.m_destroyed = true;
                s_objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
                    return;
                }
                DestroyComponent(comp);
                comp.m_gameObject.m_components.Remove(comp);
                return;
            }
            obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_destroyed)
                return;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (b.m_awoken)
                {
                    if (b.enabled && b.m_gameObject.activeInHierarchy)
                        Messages.Call(b, "OnDisable");
                    Messages.Call(b, "OnDestroy");
                }
                s_behaviours.Remove(b);
            }
            c.m_destroyed = true;
        }

        // ---- level loading ----

        /// <summary>
        /// A non-additive level load: every root object not marked DontDestroyOnLoad goes, then
        /// OnLevelWasLoaded is sent to what is left.
        /// </summary>
        internal static void LoadLevel(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in SceneObjects())
                    if (go.transform.parent == null && !go.m_dontDestroyOnLoad)
                        DestroyNow(go);
            }
            GameObject level = Resources.Load("Scenes/" + name, typeof(GameObject)) as GameObject;
            if (level != null)
                Object.Instantiate(level).name = name;
            // Unity passes the loaded level's build index to OnLevelWasLoaded; here every receiver
            // gets 0, whatever level name was loaded.
            foreach (MonoBehaviour b in Snapshot())
                if (IsLive(b) && b.isActiveAndEnabled)
                    Messages.Call(b, "OnLevelWasLoaded", 0);
        }

        // ---- invoke timers and coroutines ----

        private static void RunInvokes()
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (!IsLive(b) || b.m_invokes.Count == 0)
                    continue;
                foreach (InvokeTimer timer in b.m_invokes.ToArray())
                {
                    if (timer.DueTime > Time.time || !b.m_invokes.Contains(timer))
                        continue;
                    if (timer.RepeatRate > 0f)
                        timer.DueTime += timer.RepeatRate;
                    else
                        b.m_invokes.Remove(timer);
                    if (!b.m_gameObject.activeInHierarchy)
                        continue;
                    Messages.Call(b, timer.MethodName);
                    if (!IsLive(b))
                        break;
                }
            }
        }

        internal enum YieldPhase
        {
            Update,
            EndOfFrame,
        }

        private static void RunCoroutines(YieldPhase phase)
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (!IsLive(b) || b.m_coroutines.Count == 0)
                    continue;
                foreach (CoroutineRunner r in b.m_coroutines.ToArray())
                    if (!r.Done && r.ReadyIn(phase))
                        r.Step();
            }
        }
    }

    /// <summary>
    /// One running coroutine: a stack of IEnumerators (a yielded IEnumerator runs nested) and the
    /// yield it waits on.
    /// </summary>
    internal sealed class CoroutineRunner
    {
        private readonly MonoBehaviour m_owner;
        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private object m_waitingOn;
        private float m_resumeTime;
        private int m_startFrame;

        public readonly IEnumerator Routine;
        public readonly string MethodName;
        public readonly Coroutine Handle;
        public bool Done;

        public CoroutineRunner(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_owner = owner;
            Routine = routine;
            MethodName = methodName;
            m_stack.Push(routine);
            Handle = new Coroutine(this);
        }

        public void Stop()
        {
            Done = true;
            m_owner.m_coroutines.Remove(this);
        }

        public bool ReadyIn(EngineLoop.YieldPhase phase)
        {
            object w = m_waitingOn;
            if (w is WaitForEndOfFrame)
                return phase == EngineLoop.YieldPhase.EndOfFrame;
            if (phase != EngineLoop.YieldPhase.Update)
                return false;
            if (Time.frameCount <= m_startFrame)
                return false;
            if (w == null)
                return true;
            if (w is WaitForSeconds)
                return Time.time >= m_resumeTime;
            if (w is Coroutine)
                return ((Coroutine)w).IsDone;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            if (w is WWW)
                return ((WWW)w).isDone;
            // A WaitForFixedUpdate, like any other unknown yield, resumes at the first Update
            // phase of a later frame, whereas Unity resumes it just after the next fixed step's
            // FixedUpdate calls.
            return true;
        }

        /// <summary>Resumes the routine until its next yield.</summary>
        public void Step()
        {
            m_startFrame = Time.frameCount;
            while (!Done)
            {
                if (m_stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (Done)
                    return;
                if (!more)
                {
                    m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_stack.Push((IEnumerator)y);
                    continue;
                }
                m_waitingOn = y;
                if (y is WaitForSeconds)
                    m_resumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>The handle StartCoroutine returns; yield it to wait for that coroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly CoroutineRunner m_runner;

        internal Coroutine(CoroutineRunner runner)
        {
            m_runner = runner;
        }

        internal bool IsDone
        {
            get { return m_runner == null || m_runner.Done; }
        }
    }
}
