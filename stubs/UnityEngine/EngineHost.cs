// Stand-in for the Unity engine's player loop: the scene objects, the script lifecycle (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines,
// Instantiate and Destroy, scene loading through the builders a host registers, and the contacts
// between bodies that the host makes (no physics is simulated). The host (the example program or a
// test) drives it: it registers the scenes, runs frames, sets the input and makes bodies meet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Contact> contacts = new List<Contact>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string pendingLoad;
        static bool building, inFrame, atEndOfFrame;
        static int fixedSteps;
        static float fixedTime;
        internal static bool inFixed;
        internal static int frameCount, webRequests;
        internal static float time, frameDelta;
        internal static string sceneName = "";
        static string dataPath;

        /// <summary>Where log lines go as they happen.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Every log line since the start.</summary>
        public static readonly List<string> Lines = new List<string>();
        /// <summary>The exceptions scripts threw since the start (logged, as Unity does).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The GUI text areas drawn by the last frame's OnGUI.</summary>
        public static readonly List<KeyValuePair<Rect, string>> GuiTexts = new List<KeyValuePair<Rect, string>>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Loads a scene at once (the start of the program; LoadLevel waits for the frame's end).</summary>
        public static void Load(string name) { LoadNow(name); }

        /// <summary>A folder given by UNITY_PERSISTENT_DATA_PATH, else one under the user's home.</summary>
        public static string DataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(dataPath))
                        dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        /// <summary>Runs one frame at 60 frames a second.</summary>
        public static void Frame()
        {
            // While a web request is out, frames keep real time so that it can answer.
            if (webRequests > 0) System.Threading.Thread.Sleep(16);
            frameCount++;
            inFrame = true;
            // Game time grows by timeScale/60 s each frame, whatever real time passes, where Unity
            // measures deltaTime; at timeScale 1, Seconds(2) runs 120 frames and time grows by 2
            // s.
            frameDelta = Time.timeScale / 60f;
            time += frameDelta;
            RunStarts();
            fixedTime += frameDelta;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                FixedStep();
            }
            Broadcast("Update");
            Resume(r => r.kind == Wait.Frame || r.kind == Wait.Time && time >= r.until - 1e-5f
                || r.kind == Wait.Done && IsDone(r.on));
            foreach (KeyValuePair<int, Action> item in later.ToArray())
                if (item.Key <= frameCount)
                {
                    later.Remove(item);
                    Guard(item.Value);
                }
            Broadcast("LateUpdate");
            GuiTexts.Clear();
            // OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout and
            // repaint, and again for each input event, so the texts gathered here come from a
            // single pass.
            Broadcast("OnGUI");
            atEndOfFrame = true;
            Resume(r => r.kind == Wait.EndOfFrame);
            foreach (Action a in endOfFrame.ToArray()) Guard(a);
            endOfFrame.Clear();
            atEndOfFrame = false;
            AsyncOperation loaded = null;
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress here is a fixed step of 0.3 a frame, capped at 0.9, and becomes 1 only
                // once the scene is built; in Unity it follows the real loading work.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (--op.framesLeft <= 0)
                {
                    loads.Remove(op);
                    pendingLoad = op.scene;
                    loaded = op;
                }
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadNow(name);
            }
            if (loaded != null)
            {
                loaded.progress = 1;
                loaded.isDone = true;
            }
            // After the load, so that what a new scene's Awake destroys is gone before any Start.
            for (bool again = true; again;)
            {
                again = false;
                foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                    if (d.Value <= time + 1e-5f)
                    {
                        destroys.Remove(d);
                        DestroyNow(d.Key);
                        again = true;
                    }
            }
            Input.EndFrame();
            inFrame = false;
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames for so many seconds of game time (at least one frame).</summary>
        public static void Seconds(float seconds) { Frames(Math.Max(1, (int)Math.Round(seconds * 60))); }

        /// <summary>The key is down for the next frame only.</summary>
        public static void Press(KeyCode key) { Input.keysDown.Add(key); Input.keysHeld.Add(key); }

        /// <summary>Mouse button 0 for the next frame: going down, and held.</summary>
        public static void Mouse(bool down, bool held) { Input.mouseDown = down; Input.mouseHeld = held; }

        /// <summary>Runs the action on the next frame, after Update: an outside service's answer.</summary>
        public static void Later(Action action) { later.Add(new KeyValuePair<int, Action>(frameCount + 1, action)); }

        /// <summary>OnApplicationPause(paused) to every script.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>OnApplicationQuit to every script.</summary>
        public static void Quit() { Broadcast("OnApplicationQuit"); }

        /// <summary>An asset: outside the scene, never updated or found; Instantiate makes scene copies of it.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false, true); }

        /// <summary>The objects of the scene, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects() { return world.ToArray(); }

        /// <summary>A PlayerPrefs value, whatever its type, or null.</summary>
        public static object Pref(string key) { return PlayerPrefs.Get(key); }

        /// <summary>The two bodies meet: trigger messages when either collider is a trigger, else collision messages.</summary>
        public static void Meet(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null)
            {
                Debug.Log("no collider on " + (ca == null ? a.name : b.name));
                return;
            }
            if (contacts.Exists(c => c.Is(a, b))) return;
            RunStarts(); // as in a physics step, a body made this frame has started
            Contact contact = new Contact { a = a, b = b, trigger = ca.isTrigger || cb.isTrigger };
            contacts.Add(contact);
            contact.Send("Enter");
        }

        public static void Part(GameObject a, GameObject b)
        {
            Contact contact = contacts.Find(c => c.Is(a, b));
            if (contact == null) return;
            contacts.Remove(contact);
            contact.Send("Exit");
        }

        internal static void Log(string line)
        {
            Lines.Add(line);
            Output.WriteLine(line);
        }

        internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }

        // ---------- lifecycle ----------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (name == null) return null;
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Call(Component target, MethodInfo m, object arg)
        {
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            catch (ArgumentException e) { Fail(e); }
        }

        static void Send(Component target, string message, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m != null) Call(target, m, arg);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Fail(e); }
        }

        static void Fail(Exception e)
        {
            Errors.Add(e);
            string[] stack = (e.StackTrace ?? "").Split('\n');
            Log("Exception: " + e.GetType().Name + ": " + e.Message + (stack.Length > 0 ? "\n  " + stack[0].Trim() : ""));
        }

        static IEnumerable<Component> Tree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeSelfFlag) yield break;
            foreach (Component c in go.components.ToArray()) yield return c;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (Component c in Tree(child.go, activeOnly)) yield return c;
        }

        /// <summary>Awake (once) and OnEnable for a component that is now in an active object.</summary>
        internal static void Awaken(Component c)
        {
            if (building || c.go.isPrefab || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.enabledState && c.go.activeInHierarchy) SetEnabledState(b, true);
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            b.enabledState = on;
            if (b is MonoBehaviour) Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in Tree(go, true))
                if (c.go.activeInHierarchy) Awaken(c);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in Tree(go, false))
            {
                if (c is Behaviour b && b.enabledState) SetEnabledState(b, false);
                if (c is MonoBehaviour) routines.ForEach(r => { if (ReferenceEquals(r.owner, c)) r.dead = true; });
            }
            contacts.RemoveAll(k => !k.a.activeInHierarchy || !k.b.activeInHierarchy);
        }

        internal static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            world.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.go);
        }

        static List<MonoBehaviour> Running(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in world.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken && (mb.started || !startedOnly)) list.Add(mb);
            return list;
        }

        static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in Running(true))
                if (mb && mb.isActiveAndEnabled) Send(mb, message, arg);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Running(false))
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        static void FixedStep()
        {
            inFixed = true;
            fixedSteps++;
            Broadcast("FixedUpdate");
            foreach (Contact c in contacts.ToArray())
                if (contacts.Contains(c)) c.Send("Stay");
            Resume(r => r.kind == Wait.FixedUpdate);
            inFixed = false;
        }

        // ---------- coroutines ----------

        enum Wait { Frame, Time, FixedUpdate, EndOfFrame, Done }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Wait kind;
            public int after;
            public float until;
            public object on;
            public bool dead;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                // Unity logs this as an error; here it is a plain log line, and it does not go
                // into Errors.
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Fail(e);
                more = false;
            }
            if (!more)
            {
                r.dead = true;
                return;
            }
            object y = r.body.Current;
            r.on = y;
            r.after = frameCount + 1;
            if (y is WaitForSeconds w)
            {
                r.kind = Wait.Time;
                r.until = time + w.seconds;
            }
            else if (y is WaitForFixedUpdate)
            {
                r.kind = Wait.FixedUpdate;
                r.after = fixedSteps + 1;
            }
            else if (y is WaitForEndOfFrame)
            {
                r.kind = Wait.EndOfFrame;
                r.after = inFrame && !atEndOfFrame ? frameCount : frameCount + 1;
            }
            else r.kind = y is WWW || y is AsyncOperation ? Wait.Done : Wait.Frame;
        }

        static bool IsDone(object on) { return on is WWW www ? www.isDone : ((AsyncOperation)on).isDone; }

        static void Resume(Predicate<Routine> ready)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.dead) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    r.dead = true;
                    continue;
                }
                int now = r.kind == Wait.FixedUpdate ? fixedSteps : frameCount;
                if (now >= r.after && ready(r)) Step(r);
            }
            routines.RemoveAll(r => r.dead);
        }

        // ---------- Instantiate and Destroy ----------

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy) Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
            copy.tag = source.tag;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                    made.go = copy;
                    copy.components.Add(made);
                    map[c] = made;
                }
            foreach (Transform child in source.transform.children)
            {
                GameObject part = CloneTree(child.go, map);
                part.transform.parentT = copy.transform;
                copy.transform.children.Add(part.transform);
            }
            return copy;
        }

        /// <summary>Engine components copy their state; scripts their public fields, as Unity serializes them.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                // For scripts only public fields are copied, so a private [SerializeField] field
                // keeps its constructor value in the clone and a public [NonSerialized] one is
                // copied, unlike Unity's serialization; values of other class types, apart from
                // arrays and generic lists, are shared with the original rather than copied.
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((engine || f.IsPublic) && !f.IsDefined(typeof(EngineStateAttribute)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!obj) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // A Transform is treated as its GameObject, so destroying it destroys the whole
            // object; Unity refuses to destroy a Transform and logs an error.
            if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enabledState) SetEnabledState(b, false);
                if (c is MonoBehaviour && c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (Component part in Tree(go, false))
                if (part is MonoBehaviour && part.awoken && !part.destroyed) Send(part, "OnDestroy");
            foreach (Component part in Tree(go, false))
            {
                part.destroyed = true;
                part.go.destroyed = true;
                world.Remove(part.go);
            }
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            routines.ForEach(r => { if (!r.owner) r.dead = true; });
            contacts.RemoveAll(k => !k.a || !k.b);
        }

        // ---------- scenes ----------

        internal static void RequestLoad(string name) { pendingLoad = name; }

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        /// <summary>Every object not kept by DontDestroyOnLoad goes; the whole new scene exists before any Awake runs.</summary>
        static void LoadNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in world.ToArray())
                if (go && go.transform.parentT == null && !go.keptOnLoad) DestroyNow(go);
            destroys.RemoveAll(d => !d.Key);
            sceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in world.ToArray())
                if (go.transform.parentT == null && go.activeInHierarchy) Activate(go);
        }

        sealed class Contact
        {
            public GameObject a, b;
            public bool trigger;

            public bool Is(GameObject x, GameObject y)
            {
                return ReferenceEquals(a, x) && ReferenceEquals(b, y) || ReferenceEquals(a, y) && ReferenceEquals(b, x);
            }

            public void Send(string phase)
            {
                Tell(a, b, phase);
                Tell(b, a, phase);
            }

            void Tell(GameObject to, GameObject other, string phase)
            {
                if (!to || !other) return;
                object arg = trigger ? (object)other.GetComponent<Collider2D>() : new Collision2D(other);
                string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
                foreach (Component c in to.components.ToArray())
                    if (c is MonoBehaviour) EngineHost.Send(c, message, arg);
            }
        }
    }
}
