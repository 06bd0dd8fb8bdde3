// Stands in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour
// (Unity 4.x shape): the scene graph of game objects and their components, the engine messages
// (Awake, OnEnable, Start, Update, ..., OnDestroy) sent by reflection like Unity does, coroutines,
// Invoke timers and SendMessage. The frame loop itself is EngineLoop.RunFrame (EngineLoop.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. Like Unity, a destroyed object compares equal to null
    /// and converts to false.
    /// </summary>
    public class Object
    {
        private static int s_nextInstanceID = 1;
        private int m_instanceID = s_nextInstanceID++;
        internal bool m_destroyed;
        private string m_name = string.Empty;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object o)
        {
            if (o != null && !(o is Object))
                return false;
            return this == (Object)o;
        }

        public override int GetHashCode()
        {
            return m_instanceID;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Like Unity: the object goes at the end of the current frame (or after t seconds).
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        /// <summary>Like Unity: the object goes at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target))
                return;
            GameObject go = target as GameObject;
            if (go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go != null)
                go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            return original.CloneObject(null);
        }

        /// <summary>
        /// Non-scene assets (TextAsset, Texture, ...) are copied field by field.
        /// </summary>
        internal virtual Object CloneObject(Transform parent)
        {
            return (Object)ShallowCopy();
        }

        /// <summary>A field-by-field copy that is a new, live object.</summary>
        internal object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            copy.m_instanceID = s_nextInstanceID++;
            return copy;
        }
    }

    /// <summary>
    /// A node of the scene: a name, a tag, a layer, a Transform and the components added to it.
    /// Prefab assets loaded from Resources are GameObjects outside the scene (no messages); an
    /// Instantiate of one makes the scene copy.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private readonly Transform m_transform;
        private bool m_activeSelf = true;
        private string m_tag = "Untagged";
        internal bool m_isAsset;
        internal bool m_dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_isAsset = isAsset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!isAsset)
                EngineLoop.Register(this);
        }

        /// <summary>
        /// This stub stores any int as the layer. Unity rejects values outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_tag; }
            // This stub stores any string as the tag, and null becomes "Untagged". Unity throws a
            // UnityException when the tag is not defined in the tag manager.
            set { m_tag = value ?? "Untagged"; }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            List<Transform> subtree = m_transform.SelfAndDescendants();
            Dictionary<GameObject, bool> before = subtree.ToDictionary(t => t.m_gameObject, t => t.m_gameObject.activeInHierarchy);
            m_activeSelf = value;
            foreach (Transform t in subtree)
            {
                GameObject go = t.m_gameObject;
                bool now = go.activeInHierarchy;
                if (now != before[go])
                    EngineLoop.OnActiveChanged(go, now);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
                return m_transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (!m_isAsset)
                EngineLoop.OnComponentAdded(c);
            return c;
        }

        /// <summary>
        /// Unity 4 form: the script class is looked up by its name (any loaded assembly, the
        /// global namespace first). An unknown name logs an error and returns null, like Unity.
        /// </summary>
        public Component AddComponent(string className)
        {
            Type t = ComponentTypes.Find(className);
            if (t == null)
            {
                Debug.LogError(string.Format("AddComponent asking for invalid class name '{0}'", className));
                return null;
            }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && c.GetType().Name == type)
                    return c;
            return null;
        }

        internal Component[] GetComponents(Type type)
        {
            return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        internal T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in m_transform.SelfAndDescendants())
            {
                if (!t.m_gameObject.activeInHierarchy)
                    continue;
                Component c = t.m_gameObject.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            foreach (Transform t in m_transform.SelfAndDescendants())
            {
                if (!includeInactive && !t.m_gameObject.activeInHierarchy)
                    continue;
                found.AddRange(t.m_gameObject.GetComponents(type));
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        // Unity 4's shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the method of that name (any visibility) on every MonoBehaviour of this object;
        /// an error is logged when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour))
                    continue;
                if (Messages.Send(c, methodName, value))
                    received = true;
            }
            if (!received)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }

        // ---- finding ----

        /// <summary>
        /// Finds an active object by name, or by path ("A/B/C") from a root.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.transform.parent != null || go.name != rootName || !go.activeInHierarchy)
                        continue;
                    if (slash < 0)
                        return go;
                    Transform t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // This stub gives null for any tag no active object carries, including one that is not
            // defined. Unity throws a UnityException for an undefined tag.
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.m_tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        // ---- cloning ----

        internal override Object CloneObject(Transform parent)
        {
            GameObject copy = CloneTree(parent, parent == null);
            if (parent == null)
                EngineLoop.OnTreeInstantiated(copy);
            return copy;
        }

        private GameObject CloneTree(Transform parent, bool isTop)
        {
            GameObject copy = new GameObject(isTop ? name + "(Clone)" : name, false);
            copy.m_activeSelf = m_activeSelf;
            copy.m_tag = m_tag;
            copy.layer = layer;
            copy.m_transform.CopyLocalFrom(m_transform);
            if (parent != null)
                copy.m_transform.AttachTo(parent);
            foreach (Component c in m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component cc = c.CloneComponent();
                cc.m_gameObject = copy;
                copy.m_components.Add(cc);
            }
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.CloneTree(copy.m_transform, false);
            return copy;
        }
    }

    /// <summary>
    /// Anything attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; }
        }

        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public Component GetComponentInChildren(Type t) { return m_gameObject.GetComponentInChildren(t); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return m_gameObject.GetComponentsInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }

        // Unity 4's shortcut properties.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        internal override Object CloneObject(Transform parent)
        {
            GameObject copy = (GameObject)m_gameObject.CloneObject(parent);
            int index = m_gameObject.m_components.IndexOf(this);
            return copy.m_components[index];
        }

        /// <summary>
        /// The copy a cloned GameObject gets: the fields as they stand (like Unity's serialised
        /// fields), none of the engine's per-instance state.
        /// </summary>
        internal virtual Component CloneComponent()
        {
            Component c = (Component)ShallowCopy();
            c.ResetEngineState();
            return c;
        }

        internal virtual void ResetEngineState()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                EngineLoop.OnEnabledChanged(this, value);
            }
        }

        internal bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Script components. Their messages (Awake, Start, Update, ...) are found by name, whatever
    /// their visibility, like Unity.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal List<CoroutineRunner> m_coroutines = new List<CoroutineRunner>();
        internal List<InvokeTimer> m_invokes = new List<InvokeTimer>();

        internal override void ResetEngineState()
        {
            m_awoken = false;
            m_started = false;
            m_coroutines = new List<CoroutineRunner>();
            m_invokes = new List<InvokeTimer>();
        }

        // ---- coroutines ----

        /// <summary>
        /// Runs the routine at once up to its first yield, then resumes it each frame as its
        /// yields allow (null, WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation, WWW,
        /// or a nested IEnumerator).
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError(string.Format("Coroutine '{0}' couldn't be started!", methodName));
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            IEnumerator routine = (IEnumerator)Messages.Invoke(m, this, args);
            return StartCoroutineNamed(routine, methodName);
        }

        private Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
                return null;
            }
            CoroutineRunner runner = new CoroutineRunner(this, routine, methodName);
            m_coroutines.Add(runner);
            runner.Step();
            return runner.Handle;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (CoroutineRunner r in m_coroutines.ToArray())
                if (r.MethodName == methodName)
                    r.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_runner != null)
                routine.m_runner.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (CoroutineRunner r in m_coroutines.ToArray())
                r.Stop();
        }

        // ---- invoke timers (scaled time) ----

        public void Invoke(string methodName, float time)
        {
            m_invokes.Add(new InvokeTimer(methodName, Time.time + time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new InvokeTimer(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke()
        {
            m_invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_invokes.RemoveAll(i => i.MethodName == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return m_invokes.Exists(i => i.MethodName == methodName);
        }

    }

    internal sealed class InvokeTimer
    {
        public readonly string MethodName;
        public float DueTime;
        public readonly float RepeatRate;

        public InvokeTimer(string methodName, float dueTime, float repeatRate)
        {
            MethodName = methodName;
            DueTime = dueTime;
            RepeatRate = repeatRate;
        }
    }

    /// <summary>
    /// Finds and calls engine messages by name, whatever their visibility, on the class or its
    /// bases.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (s_cache.TryGetValue((type, name), out m))
                return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length)
                     .FirstOrDefault();
                if (m != null)
                    break;
            }
            s_cache[(type, name)] = m;
            return m;
        }

        public static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Sends a message; false when the component has no such method.</summary>
        public static bool Send(Component c, string methodName, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), methodName);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0] : new object[] { value };
            if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType)
                args[0] = Activator.CreateInstance(ps[0].ParameterType);
            Invoke(m, c, args);
            return true;
        }

        /// <summary>An engine callback such as Update: logged, not thrown, when it fails.</summary>
        public static void Call(Component c, string methodName, object value = null)
        {
            try
            {
                Send(c, methodName, value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static bool Has(Component c, string methodName)
        {
            return FindMethod(c.GetType(), methodName) != null;
        }
    }

    /// <summary>
    /// Resolves script class names for AddComponent(string) and for prefab descriptions.
    /// </summary>
    internal static class ComponentTypes
    {
        private static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();

        public static Type Find(string className)
        {
            Type found;
            if (s_cache.TryGetValue(className, out found))
                return found;
            List<Type> candidates = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.Name == className || t.FullName == className))
                        candidates.Add(t);
            }
            found = candidates.OrderBy(t => t.FullName == className ? 0 : 1)
                              .ThenBy(t => string.IsNullOrEmpty(t.Namespace) ? 0 : 1)
                              .FirstOrDefault();
            if (found != null)
                s_cache[className] = found;
            return found;
        }
    }
}
