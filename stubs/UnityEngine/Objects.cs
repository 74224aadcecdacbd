// Stand-in for the Unity engine (UnityEngine.dll): the object model as the game's scripts use it:
// Object, GameObject, Component, Behaviour, MonoBehaviour, Transform. Lifecycle, coroutines and
// scene loading live in EngineHost. Nothing is rendered and no physics is simulated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Marks engine bookkeeping that Instantiate does not copy.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class EngineStateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Each attribute here holds one required type, while Unity's RequireComponent also has
        /// constructors taking two or three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        [EngineState] internal bool destroyed;
        [EngineState] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object is false and equals null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return EngineHost.Instantiate(original, position, rotation);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.world.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T found && !c.destroyed) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [EngineState] internal readonly List<Component> components = new List<Component>();
        [EngineState] internal bool activeSelfFlag = true;
        [EngineState] internal bool isPrefab;
        [EngineState] internal bool keptOnLoad;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a script sets a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false, false) { }
        /// <summary>As Unity's: a RectTransform among the types makes a UI object.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool rect, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            this.components.Add(transform);
            if (!prefab) EngineHost.world.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !destroyed && (transform.parentT == null || transform.parentT.go.activeInHierarchy); }
        }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            if (value)
            {
                activeSelfFlag = true;
                if (activeInHierarchy) EngineHost.Activate(this);
            }
            else
            {
                bool was = activeInHierarchy;
                activeSelfFlag = false;
                if (was) EngineHost.Deactivate(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>Calls the method, private too, on every script of the object; logs when none has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                {
                    System.Reflection.MethodInfo m = c is MonoBehaviour ? EngineHost.FindMethod(c.GetType(), methodName) : null;
                    if (m == null) continue;
                    found = true;
                    EngineHost.Call(c, m, value);
                }
            if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name is compared whole, so a name containing '/' only matches an object with exactly
        /// that name, while Unity reads such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.world)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            foreach (GameObject go in EngineHost.world)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        [EngineState] internal GameObject go;
        [EngineState] internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        [EngineState] internal bool enabledState;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (go.activeInHierarchy && awoken) EngineHost.SetEnabledState(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [EngineState] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        [EngineState] internal Transform parentT;
        [EngineState] internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 scale = new Vector3(1, 1, 1);
        Vector3 euler;

        /// <summary>Relative to the parent; no rotation or scale is applied.</summary>
        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        public Quaternion rotation { get { return Quaternion.Euler(euler.x, euler.y, euler.z); } set { eulerAngles = value.eulerAngles; } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>Keeps the world position, as Unity's parent setter does.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 world = position;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null)
                {
                    value.children.Add(this);
                    if (value.go.isPrefab && !go.isPrefab) EngineHost.MakePrefab(go);
                }
                position = world;
            }
        }

        public void Rotate(Vector3 eulers) { eulerAngles = euler + eulers; }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z, Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                // Along the object's own axes: only the rotation about z turns a 2D object.
                double a = euler.z * Math.PI / 180;
                float rx = (float)(x * Math.Cos(a) - y * Math.Sin(a)), ry = (float)(x * Math.Sin(a) + y * Math.Cos(a));
                x = rx; y = ry;
            }
            position = position + new Vector3(x, y, z);
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// In this stub this is simply the local position, while Unity measures it from the anchor
        /// reference point, so the two values differ there whenever the anchors and pivot do not
        /// line up with the parent's.
        /// </summary>
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int framesLeft = 3;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
