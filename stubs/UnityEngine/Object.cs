// Stand-in for the Unity engine's object model: Object, GameObject, components, transforms, the
// MonoBehaviour lifecycle, coroutines and the frame loop. Unity is not available here; this keeps
// the engine rules that the game relies on and nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, true);

        /// <summary>
        /// Copies the whole hierarchy with its components. References that point inside the copied
        /// hierarchy are remapped to the copy; the copy is named "name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(map);
            copy.name = source.name + "(Clone)";
            // Each copied component keeps every field value of the original, private and
            // unserialized ones too, and List fields still point to the original's lists. Unity
            // copies only serialized fields, so the clone gets its own lists and initial values
            // elsewhere.
            foreach (Object clone in map.Values) RemapFields(clone, map);
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    f.SetValue(target, Remap(f.GetValue(target), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                return array;
            }
            // The game's [Serializable] classes are copied as values, like the engine's serializer.
            Type type = value?.GetType();
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                value = ShallowCopy(value);
                RemapFields(value, map);
            }
            return value;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (o) pendingDestroy.Add(o);
        }

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject go) go.Kill();
            else if (o is Component c && o)
            {
                c.Kill(c.gameObject.liveActive);
                c.gameObject.components.Remove(c);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T), false).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type, bool includeInactive) =>
            live.Where(o => type.IsInstanceOfType(o) && (includeInactive || ((o as GameObject) ?? ((Component)o).gameObject).activeInHierarchy)).ToArray();

        internal static object ShallowCopy(object o) => memberwiseClone.Invoke(o, null);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Whether the components last heard that the object is active in the hierarchy.
        internal bool liveActive;

        public int layer;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete("Use activeSelf or activeInHierarchy")]
        public bool active => activeInHierarchy;
        public Transform transform => (Transform)components[0];

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            live.Add(this);
            liveActive = true;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        GameObject() { }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            live.Add(c);
            if (liveActive && c is Behaviour b) b.Activate();
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        /// <summary>Runs Awake/OnEnable or OnDisable where the object's state in the hierarchy changed.</summary>
        internal void Refresh()
        {
            bool now = activeInHierarchy && !destroyed;
            if (now == liveActive) return;
            liveActive = now;
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
            {
                if (now) b.Activate();
                else b.Deactivate();
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, layer = layer, activeSelf = activeSelf };
            map[this] = copy;
            foreach (Component c in components)
            {
                Component clone = (Component)ShallowCopy(c);
                clone.Reset(copy);
                copy.components.Add(clone);
                live.Add(clone);
                map[c] = clone;
            }
            live.Add(copy);
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.parentT = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component c in components) c.Kill(liveActive);
            destroyed = true;
            liveActive = false;
            transform.parentT?.children.Remove(transform);
            live.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive objects are searched too. Unity's version without includeInactive skips
        /// components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        internal virtual void Reset(GameObject owner)
        {
            gameObject = owner;
        }

        internal virtual void Kill(bool wasActive)
        {
            destroyed = true;
            live.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.liveActive) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Running => !destroyed && isEnabled && gameObject.liveActive;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (isEnabled) Send("OnEnable");
        }

        internal virtual void Deactivate()
        {
            if (isEnabled && awoken) Send("OnDisable");
        }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            awoken = started = false;
        }

        internal override void Kill(bool wasActive)
        {
            if (wasActive) Deactivate();
            if (awoken) Send("OnDestroy");
            base.Kill(wasActive);
        }

        /// <summary>Calls a lifecycle method found by name, private ones included. Errors are logged.</summary>
        internal void Send(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                for (Type t = GetType(); method == null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>Runs the routine up to its first yield now; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.liveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { body = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines() => routines.Clear();

        /// <summary>
        /// Any yielded value other than WaitForSeconds, such as a nested IEnumerator or
        /// WaitForEndOfFrame, just waits one frame here. Unity runs a nested enumerator as its own
        /// coroutine and waits for it to finish.
        /// </summary>
        internal void Step(Coroutine coroutine)
        {
            coroutine.frame = Engine.frameCount;
            if (!coroutine.body.MoveNext()) routines.Remove(coroutine);
            else coroutine.resumeAt = coroutine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            routines.Clear();
        }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            routines = new List<Coroutine>();
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator body;
        internal int frame;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched, by exact name. Unity's Transform.Find also takes a
        /// path such as "a/b" through nested children.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>
        /// worldPositionStays is ignored, and the local values are left as they are either way.
        /// When it is true, Unity recomputes them to keep the world position, rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            gameObject.Refresh();
        }

        public void SetAsLastSibling()
        {
            parentT?.children.Remove(this);
            parentT?.children.Add(this);
        }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            parentT = null;
            children = new List<Transform>();
        }
    }

    /// <summary>A UI object's transform. Here its rect is a box on the screen: centre and size in pixels.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta;

        internal bool Contains(Vector2 point) =>
            Math.Abs(point.x - anchoredPosition.x) * 2 < sizeDelta.x && Math.Abs(point.y - anchoredPosition.y) * 2 < sizeDelta.y;
    }

    /// <summary>
    /// Stand-in only: the engine's frame loop, which the host runs. A frame calls Start where due,
    /// Update, resumes coroutines, then destroys what Destroy marked, at a fixed deltaTime.
    /// </summary>
    public static class Engine
    {
        public static int frameCount { get; private set; }

        public static void RunFrame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            MonoBehaviour[] behaviours = Object.live.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.Running && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
                if (b.Running && b.started) b.Send("Update");
            foreach (MonoBehaviour b in behaviours)
                foreach (Coroutine c in b.routines.ToArray())
                    if (b.routines.Contains(c) && c.frame < frameCount && Time.time >= c.resumeAt) b.Step(c);
            foreach (Object o in Object.pendingDestroy.ToArray()) Object.DestroyImmediate(o);
            Object.pendingDestroy.Clear();
            Input.EndFrame();
        }

        /// <summary>A tap at this screen point: the pointer is released there during the next frame.</summary>
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
            Input.mouseUp = true;
            RunFrame();
        }

        /// <summary>Holds the key down until the end of the next frame.</summary>
        public static void Press(KeyCode key) => Input.keys.Add(key);

        /// <summary>Unloads the scene: every object is destroyed at once.</summary>
        public static void Clear()
        {
            foreach (GameObject go in Object.live.OfType<GameObject>().Where(g => g.transform.parent == null).ToArray()) go.Kill();
            Object.pendingDestroy.Clear();
        }
    }
}
