// Stand-in for the Unity engine (UnityEngine), not Unity itself: the components and assets the
// scripts use. Art, sound and animation are placeholders with a name (and a length); there is no
// renderer and no gravity: the host sets velocities and delivers contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
    }
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
    public class MeshRenderer : Renderer { }

    // An orthographic camera looking along +z at the screen's centre.
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float PixelsPerUnit => Screen.height / 2f / orthographicSize;

        /// <summary>
        /// Unlike Unity, these conversions ignore rect, rotation and perspective, mapping only by
        /// orthographicSize, the camera's position and the screen size.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(
            transform.position.x + (p.x - Screen.width / 2f) / PixelsPerUnit,
            transform.position.y + (p.y - Screen.height / 2f) / PixelsPerUnit, transform.position.z), Vector3.forward);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) * PixelsPerUnit + Screen.width / 2f,
            (p.y - transform.position.y) * PixelsPerUnit + Screen.height / 2f, p.z - transform.position.z);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Collider2D : Behaviour
    {
        internal virtual bool Holds(Vector3 p) => false;
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Holds(Vector3 p) =>
            Math.Abs(p.x - transform.position.x) <= size.x / 2 && Math.Abs(p.y - transform.position.y) <= size.y / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    // Hit tests against collider boxes, and the contacts the host makes: Stay is sent each frame
    // while a contact lasts.
    public static class Physics2D
    {
        static readonly List<(GameObject a, GameObject b)> contacts = new();

        /// <summary>
        /// Unlike Unity, which hits along the ray up to distance, this tests only the ray's origin
        /// in x and y, ignores distance, and returns the first match in Engine.objects order.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => new RaycastHit2D
        {
            collider = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider2D>())
                .FirstOrDefault(c => c != null && c.enabled && c.Holds(ray.origin))
        };

        public static void Touch(GameObject a, GameObject b) { contacts.Add((a, b)); Collide(a, b, "OnCollisionEnter2D"); }

        public static void Part(GameObject a, GameObject b)
        {
            contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
            Collide(a, b, "OnCollisionExit2D");
        }

        public static void Enter(GameObject a, GameObject trigger) => Trigger(a, trigger, "OnTriggerEnter2D");
        public static void Exit(GameObject a, GameObject trigger) => Trigger(a, trigger, "OnTriggerExit2D");

        static void Trigger(GameObject a, GameObject b, string message)
        {
            Engine.SendTo(a, message, b.GetComponent<Collider2D>());
            Engine.SendTo(b, message, a.GetComponent<Collider2D>());
        }

        static void Collide(GameObject a, GameObject b, string message)
        {
            Engine.SendTo(a, message, new Collision2D { gameObject = b });
            Engine.SendTo(b, message, new Collision2D { gameObject = a });
        }

        internal static void Step()
        {
            contacts.RemoveAll(c => c.a == null || c.b == null);
            foreach (var (a, b) in contacts.ToList())
                if (a.activeInHierarchy && b.activeInHierarchy) Collide(a, b, "OnCollisionStay2D");
        }

        internal static void Clear() => contacts.Clear();
    }

    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, time;
        double end = double.MinValue;

        public bool isPlaying => enabled && gameObject.activeInHierarchy && (loop ? end > double.MinValue : Engine.time < end);

        /// <summary>
        /// Unlike Unity, Play also writes a sound line to the host's output.
        /// </summary>
        public void Play()
        {
            end = Engine.time + (clip?.length ?? 0);
            Engine.Out.WriteLine("sound: " + clip?.name);
        }
    }

    public class AnimationClip : Object { public float length; }
    public class AnimationState { public float speed = 1; }

    // Plays its clip for clip.length / speed seconds of game time.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new();
        double end;

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool isPlaying => Engine.time < end;

        public bool Play()
        {
            if (clip == null) return false;
            end = Engine.time + clip.length / this[clip.name].speed;
            return true;
        }
    }

    public class Coroutine { }
    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Drawings are recorded for the frame, so that the host can show them.
    public static class GUI
    {
        public static Color color = new Color(1, 1, 1);
        internal static readonly List<string> drawn = new();
        public static IReadOnlyList<string> Drawn => drawn;

        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"texture {image.name} alpha {color.a:0.##}");
        public static void Label(Rect position, string text) => drawn.Add("label " + text);
    }

    public enum TouchScreenKeyboardType { Default, EmailAddress }

    // The one on-screen keyboard: the host types into it and closes it.
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard current { get; internal set; }
        public string text;
        public bool active = true, done;

        /// <summary>
        /// Only text is kept; the type, autocorrection, multiline, secure, alert and placeholder
        /// arguments are ignored, whereas Unity passes them to the native keyboard.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) =>
            current = new TouchScreenKeyboard { text = text };

        public void Close() { done = true; active = false; current = null; }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    // The bridge to Java: the game's activity only. It answers, once, the link that the app was
    // last opened with.
    public class AndroidJavaObject
    {
        public static string openedWith = "";

        /// <summary>
        /// Unlike Unity, which forwards any method to Java, only these two names are answered and
        /// any other throws NotSupportedException.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            object answer = methodName switch
            {
                "GetChallengeData" => openedWith,
                "getApplicationContext" => new AndroidJavaObject(),
                _ => throw new NotSupportedException(methodName)
            };
            if (methodName == "GetChallengeData") openedWith = "";
            return (T)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) => className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
            ? (T)(object)new AndroidJavaObject() : throw new NotSupportedException(className + "." + fieldName);
    }
}
