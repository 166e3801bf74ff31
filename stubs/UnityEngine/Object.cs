// Stand-in for the Unity engine (not Unity's code): objects, components, the life cycle,
// coroutines and the frame loop, written from what the game's scripts call. It draws nothing,
// plays no sound and has no physics; EngineLoop is the part the host example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) EngineLoop.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        /// <summary>
        /// Any object is marked here, child or not; Unity applies this only to root objects and
        /// warns for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T Instantiate<T>(T original) where T : Object => EngineLoop.Clone(original);

        /// <summary>The components of type T on active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public int layer;

        public Transform transform { get; }

        public GameObject gameObject => this;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.objects.Add(this);
            foreach (Type type in types.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>On an active object the new component's Awake and OnEnable run at once.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            EngineLoop.Refresh(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A name with '/' is matched whole here, where Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>This object's and its active descendants' components, as Unity's default.</summary>
        public T[] GetComponentsInChildren<T>() =>
            !gameObject.activeInHierarchy ? new T[0]
            : GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        [NonSerialized] internal bool awoken, enableCalled, started;
        [NonSerialized] Dictionary<string, Action> messages;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                EngineLoop.RefreshBehaviour(this);
            }
        }

        public bool isActiveAndEnabled => enabledValue && !destroyed && gameObject.activeInHierarchy;

        /// <summary>The parameterless method of that name, private ones included, as Unity finds them.</summary>
        internal Action Message(string method)
        {
            messages ??= new Dictionary<string, Action>();
            if (!messages.TryGetValue(method, out Action call))
            {
                MethodInfo info = null;
                for (Type t = GetType(); info == null && t != typeof(Behaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                // Only void methods are kept, so an IEnumerator Start never runs here; Unity
                // starts such a method as a coroutine.
                messages[method] = call = info == null || info.ReturnType != typeof(void) ? null : (Action)info.CreateDelegate(typeof(Action), this);
            }
            return call;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);

        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// localEulerAngles and localRotation are separate fields that never update each other; in
        /// Unity both read and write the one rotation.
        /// </summary>
        public Vector3 localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>The parent's position plus the local position scaled by the parent's scale; rotation is not applied.</summary>
        public Vector3 position
        {
            get => parentValue is null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
            set
            {
                if (parentValue is null) { localPosition = value; return; }
                Vector3 offset = value - parentValue.position, scale = parentValue.lossyScale;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 lossyScale => parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Transform parent { get => parentValue; set => SetParent(value); }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
            EngineLoop.Refresh(gameObject);
        }

        internal void Attach(Transform newParent)
        {
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, offsetMin, offsetMax, sizeDelta;
        public Vector3 anchoredPosition3D;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
        internal bool done;
    }

    /// <summary>
    /// What the Unity player does around the scripts: frames, the life cycle, coroutines, end-of-frame
    /// destroys and scene loads. The host example calls Frame; tests call Reset.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Exception> errors = new List<Exception>();
        internal static bool building;
        static int frame;

        /// <summary>
        /// One frame of the given step: Start for new behaviours, Update for every live one, animators,
        /// coroutines, then the end-of-frame destroys and any pending scene load. What the scripts threw
        /// is thrown at the end, after the frame is whole.
        /// </summary>
        public static void Frame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            List<Behaviour> live = objects.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in live)
            {
                if (!b.awoken || b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in live)
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Animator animator in live.OfType<Animator>())
                if (animator.isActiveAndEnabled) animator.Advance(Time.deltaTime);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.frame == frame) continue;
                if (!c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                c.wait -= Time.deltaTime;
                if (c.wait <= 0) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            FlushDestroys();
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
            if (errors.Count == 0) return;
            // Unity only logs a script's exception and goes on; this stub hands them all to
            // whoever calls Frame.
            var thrown = new AggregateException(errors);
            errors.Clear();
            throw thrown;
        }

        /// <summary>An empty world: every object destroyed, nothing pending, time running.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots()) DestroyNow(root);
            destroyQueue.Clear();
            coroutines.Clear();
            errors.Clear();
            Time.timeScale = 1f;
            Input.EndFrame();
            SceneManagement.SceneManager.Reset();
        }

        internal static List<GameObject> Roots() => objects.Where(g => g.transform.parent is null).ToList();

        internal static void Call(Behaviour b, string method)
        {
            Action call = b.Message(method);
            if (call == null) return;
            try { call(); }
            catch (Exception e) { errors.Add(e); }
        }

        /// <summary>Runs Awake, OnEnable and OnDisable where the object's state now asks for them.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) RefreshBehaviour(b);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (building) return;
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.enableCalled && b.awoken && b.isActiveAndEnabled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
            else if (b.enableCalled && !b.isActiveAndEnabled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
            if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m) StopCoroutines(m);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("A coroutine cannot start while its object " + owner.name + " is inactive");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { errors.Add(e); more = false; }
            c.done |= !more;
            // Any yield other than WaitForSeconds waits one frame here; in Unity, yielding a
            // Coroutine or a nested IEnumerator waits for it to finish, and WaitForEndOfFrame or
            // WaitUntil keep their own meaning.
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0f;
            c.frame = frame;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner) c.done = true;
        }

        internal static void FlushDestroys()
        {
            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in queued) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // Only OnDisable runs on a destroyed behaviour in this stub; Unity also calls
            // OnDestroy on each behaviour that had awoken.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Refresh(go);
                go.transform.Attach(null);
                MarkDestroyed(go);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component component)
            {
                if (component is Behaviour b) RefreshBehaviour(b);
                component.gameObject.components.Remove(component);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies the whole hierarchy with each component's fields; lists and arrays are copied, and
        /// references into the original point at the copy's own objects. Assets stay shared.
        /// </summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, null, map);
            building = wasBuilding;
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.layer = source.layer;
            copy.active = source.active;
            copy.transform.Attach(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Every field except NonSerialized and readonly ones is copied, private ones included;
            // Unity's Instantiate copies only serialized fields, those that are public or marked
            // SerializeField.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly) field.SetValue(to, Map(field.GetValue(from), map));
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            // Other reference values, such as plain class instances and dictionaries, are shared
            // with the original here; Unity deep-copies a Serializable class field and does not
            // carry a dictionary over.
            return value;
        }
    }
}
