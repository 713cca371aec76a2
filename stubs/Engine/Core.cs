// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, MonoBehaviour, Transform, coroutines, Time). Unity can't run here: a host program builds
// the objects and drives Engine.Frame(); callbacks run in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        internal bool destroyed;
        public string name = string.Empty;

        public int GetInstanceID() { return instanceId; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return instanceId; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        /// <summary>
        /// This stub ignores the rotation argument, so the copy keeps the original's local angles;
        /// Unity also gives the copy that world rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = (T)Engine.Clone(original, parent);
            Engine.GameObjectOf(copy).transform.position = position;
            return copy;
        }

        /// <summary>Destroyed at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj) { if (obj != null) Engine.pendingDestroy.Add(obj); }
        public static void DontDestroyOnLoad(Object obj) { Engine.GameObjectOf(obj).keepOnLoad = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        internal SceneManagement.Scene scene;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            scene = Engine.currentScene;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (!isAsset) Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag || isAsset || destroyed) return false;
                var p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.HierarchyChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(components[0] is RectTransform)) return SwapToRect();
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // Each component keeps its own copy of the name, so renaming the GameObject later
            // leaves it stale; in Unity a component's name is always its GameObject's name.
            c.name = name;
            components.Add(c);
            if (!isAsset) Engine.Added(c);
            return c;
        }

        /// <summary>UI objects carry a RectTransform in place of the Transform.</summary>
        RectTransform SwapToRect()
        {
            var old = transform;
            var rect = new RectTransform { gameObject = this, name = name, localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
            components[0] = rect;
            var parent = old.parent;
            if (parent != null) { int i = parent.children.IndexOf(old); parent.children[i] = rect; rect.SetParentField(parent); }
            foreach (var child in old.children) { rect.children.Add(child); child.SetParentField(rect); }
            return rect;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObject != null && gameObject.activeInHierarchy && !gameObject.isAsset) Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// This stub starts the routine at once even when the object is inactive; Unity refuses to
        /// start a coroutine on an inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            routines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in routines.ToArray()) if (co.Runs(routine)) co.Stop();
        }
        public void StopAllCoroutines() { foreach (var co in routines.ToArray()) co.Stop(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Position and lossyScale ignore rotation here: a child's offset is only scaled by its
        /// parents. Unity also turns that offset by each parent's rotation.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPosition;
                var p = parentT.position; var s = parentT.lossyScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                var p = parentT.position; var s = parentT.lossyScale;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        public Vector3 lossyScale
        {
            get
            {
                if (parentT == null) return localScale;
                var s = parentT.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        /// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (newParent != null && !gameObject.isAsset && newParent.gameObject.isAsset == false) gameObject.scene = newParent.gameObject.scene;
            Engine.HierarchyChanged(gameObject, was);
        }
        internal void SetParentRaw(Transform p) { parentT = p; p.children.Add(this); }
        internal void SetParentField(Transform p) { parentT = p; }
        public void SetAsLastSibling()
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }
        /// <summary>
        /// This stub matches only direct children by exact name; Unity's Find also takes a
        /// slash-separated path to reach deeper descendants.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (var c in children) if (c.gameObject.name == childName) return c;
            return null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // The rectangle is taken as centred on the position, with sizeDelta as its full size
            // and no rotation; Unity builds it from anchors and pivot and applies the transform's
            // rotation.
            var p = position; var s = lossyScale; float w = sizeDelta.x * s.x / 2, h = sizeDelta.y * s.y / 2;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen overlay canvas: a screen point maps onto the rectangle's plane unchanged but for z.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // This stub ignores cam and always succeeds; Unity casts a ray through the camera and
            // returns false when the ray misses the rectangle's plane.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    public class YieldInstruction { }
    public class CustomYieldInstruction : YieldInstruction
    {
        public virtual bool keepWaiting { get { return false; } }
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator root;
        internal object waitingOn;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }
        internal bool Runs(IEnumerator routine) { return ReferenceEquals(root, routine); }
        internal void Stop() { finished = true; owner.routines.Remove(this); }

        /// <summary>Runs until the next yield; nested routines run inside this one.</summary>
        internal void MoveNext()
        {
            while (!finished)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = current;
                yieldFrame = Engine.frameCount;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly fixedStep, so deltaTime never varies and realtimeSinceStartup
        /// is game time; in Unity, deltaTime follows the measured frame and realtimeSinceStartup
        /// follows wall-clock time.
        /// </summary>
        public const float fixedStep = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime { get { return fixedStep; } }
        public static float fixedDeltaTime { get { return fixedStep; } }
        public static float timeSinceLevelLoad { get { return time - Engine.levelLoadTime; } }
        public static float realtimeSinceStartup { get { return time; } }
    }

    /// <summary>
    /// The host's side of the stand-in: builds scenes and prefabs without callbacks, then runs the
    /// player loop one fixed 0.02 s frame at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool buildingAsset;
        internal static SceneManagement.Scene currentScene;
        internal static float levelLoadTime;
        internal static int frameCount;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int deferCallbacks;

        /// <summary>All live objects of the scenes, for a host that prints the screen.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

        /// <summary>Builds a prefab: objects made inside never get callbacks and live in no scene.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); } finally { buildingAsset = was; }
        }

        /// <summary>Builds scene objects; Awake and OnEnable run once the whole build is done.</summary>
        public static void BuildScene(Action build)
        {
            int first = behaviours.Count;
            deferCallbacks++;
            try { build(); }
            finally
            {
                deferCallbacks--;
                if (deferCallbacks == 0) foreach (var b in behaviours.Skip(first).ToList()) Activate(b);
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (deferCallbacks == 0) Activate(b);
            }
        }

        internal static GameObject GameObjectOf(Object o) { return o is GameObject g ? g : ((Component)o).gameObject; }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

        /// <summary>Awake once when first active, then OnEnable while enabled.</summary>
        static void Activate(MonoBehaviour b)
        {
            if (!Live(b)) return;
            if (awoken.Add(b)) Call(b, "Awake");
            if (b.enabled && Live(b)) Call(b, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour c, bool value)
        {
            if (!(c is MonoBehaviour b) || deferCallbacks > 0) return;
            if (value) Activate(b); else Disable(b);
        }

        static void Disable(MonoBehaviour b)
        {
            b.StopAllCoroutines();
            if (awoken.Contains(b)) Call(b, "OnDisable");
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || deferCallbacks > 0) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (now && b.gameObject.activeInHierarchy) Activate(b);
                else if (!now && b.enabled && awoken.Contains(b)) Disable(b);
                else if (!now) b.StopAllCoroutines();
            }
        }

        static MethodInfo Find(Type t, string method)
        {
            if (!methods.TryGetValue((t, method), out var m))
            {
                for (var type = t; type != null && m == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(t, method)] = m;
            }
            return m;
        }

        /// <summary>Calls a message method by name (Unity's "magic" methods), with or without its argument.</summary>
        internal static void Call(MonoBehaviour b, string method, object arg = null)
        {
            var m = Find(b.GetType(), method);
            if (m == null) return;
            var ps = m.GetParameters();
            try
            {
                var result = m.Invoke(b, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Sends a message to every live behaviour, e.g. OnApplicationQuit or OnApplicationFocus(false).</summary>
        public static void Broadcast(string method, object arg = null)
        {
            foreach (var b in behaviours.ToList()) if (Live(b) && b.enabled) Call(b, method, arg);
        }

        /// <summary>One frame: Start, FixedUpdate, Update, LateUpdate, end of frame, then destroys.</summary>
        public static void Frame()
        {
            Time.time += Time.fixedStep;
            frameCount++;
            foreach (var b in behaviours.ToList())
                if (Live(b) && b.enabled && awoken.Contains(b) && started.Add(b)) Call(b, "Start");
            // FixedUpdate runs exactly once per frame here; Unity runs it as many times as whole
            // fixed steps fit into the elapsed time, which may be none or several.
            Each("FixedUpdate");
            Resume(w => w is WaitForFixedUpdate);
            Each("Update");
            Resume(w => w == null || w is WaitForSeconds || (w is CustomYieldInstruction y && !y.keepWaiting), true);
            Each("LateUpdate");
            Resume(w => w is WaitForEndOfFrame);
            DestroyPending();
        }

        static void Each(string method)
        {
            foreach (var b in behaviours.ToList()) if (Live(b) && b.enabled && started.Contains(b)) Call(b, method);
        }

        static void Resume(Func<object, bool> ready, bool laterFrame = false)
        {
            foreach (var b in behaviours.ToList())
                foreach (var co in b.routines.ToList())
                {
                    if (co.finished || !ready(co.waitingOn) || laterFrame && co.yieldFrame >= frameCount) continue;
                    if (co.waitingOn is WaitForSeconds && Time.time + 0.0001f < co.resumeAt) continue;
                    Step(co);
                }
        }

        internal static void Step(Coroutine co)
        {
            try { co.MoveNext(); }
            catch (Exception e) { co.Stop(); Debug.LogException(e); }
        }

        static void DestroyPending()
        {
            // No OnDestroy message is ever sent, and a component destroyed on its own gets no
            // OnDisable either; Unity sends OnDisable to an active, enabled behaviour and
            // OnDestroy to one that had been awoken.
            foreach (var o in pendingDestroy.ToList())
            {
                var go = o as GameObject;
                if (go != null)
                {
                    bool was = go.activeInHierarchy;
                    foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) if (was && b.enabled && b.gameObject.activeInHierarchy) Disable(b);
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    foreach (var c in go.GetComponentsInChildren<Component>(true)) { c.destroyed = true; c.gameObject.destroyed = true; }
                }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Unloads every object of the scenes that isn't kept across loads.</summary>
        internal static void UnloadScene(SceneManagement.Scene scene)
        {
            foreach (var go in objects.ToList())
                if (go.transform.parent == null && !go.keepOnLoad && (scene == null || go.scene == scene)) pendingDestroy.Add(go);
            DestroyPending();
        }

        // ---- Instantiate: a copy of the hierarchy whose references inside it point at the copy ----

        internal static Object Clone(Object original, Transform parent)
        {
            var source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = buildingAsset;
            buildingAsset = true; // no callbacks until the copy is whole
            GameObject copy;
            try { copy = CopyTree(source, map); }
            finally { buildingAsset = wasBuilding; }
            foreach (var pair in map.ToList()) if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
            foreach (var pair in map.ToList()) if (pair.Value is Transform t) CopyTransform((Transform)pair.Key, t);
            foreach (var pair in map) if (pair.Value is GameObject g) { g.isAsset = buildingAsset; g.scene = currentScene; if (!buildingAsset) objects.Add(g); }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (!buildingAsset)
                foreach (var c in copy.GetComponentsInChildren<MonoBehaviour>(true)) { behaviours.Add(c); }
            if (!buildingAsset && deferCallbacks == 0)
                foreach (var c in copy.GetComponentsInChildren<MonoBehaviour>(true)) Activate(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(map.Count == 0 ? source.name + "(Clone)" : source.name);
            if (source.transform is RectTransform) copy.AddComponent<RectTransform>();
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = copy;
                nc.name = copy.name;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            if (from is RectTransform rf && to is RectTransform rt) rt.sizeDelta = rf.sizeDelta;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (var type = t; type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Engine stand-in types keep their serialized state in plain fields.
                    bool engineType = type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace == "TMPro");
                    if (f.IsPublic || engineType || f.GetCustomAttribute<SerializeField>() != null) yield return f;
                }
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>Copies a serialized value: engine objects of the copied tree are remapped, others shared.</summary>
        internal static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || typeof(Delegate).IsAssignableFrom(type)) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value is ICloneWithMap cm) return cm.CloneWith(map);
            if (type.IsValueType) return value;
            if (type.GetCustomAttribute<SerializableAttribute>() != null && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                foreach (var f in SerializedFields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            // A class without [Serializable] ends up shared by the original and the copy; Unity
            // does not serialize such a field, so its copy keeps whatever the field's initializer
            // made.
            return value;
        }
    }

    /// <summary>Values that hold engine references (e.g. UnityEvent) copy themselves for Instantiate.</summary>
    internal interface ICloneWithMap
    {
        object CloneWith(Dictionary<Object, Object> map);
    }
}
