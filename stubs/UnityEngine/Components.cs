// Stand-in for the Unity engine's built-in components as the game's scripts use them. Physics 2D
// is not simulated: bodies keep their velocity and meet only when the host says so. Nothing is
// rendered or played: renderers, the animator (records its state, plays no clip), audio and the
// immediate-mode GUI (text areas are kept for the host to show) do no drawing or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>Over one fixed step: velocity changes by force / mass x fixedDeltaTime.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(Vector2 relativeForce)
        {
            double a = transform.eulerAngles.z * Math.PI / 180;
            AddForce(new Vector2((float)(relativeForce.x * Math.Cos(a) - relativeForce.y * Math.Sin(a)),
                (float)(relativeForce.x * Math.Sin(a) + relativeForce.y * Math.Cos(a))));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Sprite : Object
    {
        /// <summary>A blank sprite of that size in world units: no art is loaded.</summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
        public Bounds bounds { get; private set; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>Inside the main camera's orthographic view.</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (cam == null || !enabled || !gameObject.activeInHierarchy) return false;
                Vector3 gap = transform.position - cam.transform.position;
                return Math.Abs(gap.y) <= cam.orthographicSize && Math.Abs(gap.x) <= cam.orthographicSize * Screen.width / Screen.height;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.world)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled) return cam;
                    }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                at.y + (position.y - Screen.height / 2f) * unitsPerPixel, at.z + position.z);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float time;
        public AudioClip clip;

        public void Play() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>No clip plays, so the animator is in no named state.</summary>
        public bool IsName(string name) { return false; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle textArea = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>Draws nothing; the host shows the text areas of the last frame.</summary>
        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            EngineHost.GuiTexts.Add(new KeyValuePair<Rect, string>(position, text));
            return text;
        }
    }

    /// <summary>A device stand-in for the Android Java bridge: each call writes a log line; calls
    /// that return a value give an empty bridge object, "" or 0.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Answer<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, null); }

        T Answer<T>(string member, object[] args)
        {
            List<string> shown = new List<string>();
            foreach (object a in args ?? new object[0])
            {
                string s = a is string text ? (text.Length > 80 ? "<" + text.Length + " chars>" : "\"" + text + "\"") : Convert.ToString(a);
                shown.Add(s);
            }
            Debug.Log("Android: " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", shown) + ")"));
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
