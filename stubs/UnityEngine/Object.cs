// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, their components and
// behaviours, as the game's scripts use them (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object compares equal to null and is false as a bool.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o) => Engine.Destroy(o);

        public static void DontDestroyOnLoad(Object o)
        {
            var g = o as GameObject ?? ((Component)o).gameObject;
            while (g.transform.parent is not null) g = g.transform.parent.gameObject;
            g.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = (GameObject)original;
            var clone = new GameObject(from.name + "(Clone)") { tag = from.tag };
            clone.transform.position = position;
            clone.transform.eulerAngles = rotation.euler;
            return clone;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new();
        internal bool keep;
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public Renderer renderer => GetComponent<Renderer>();
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Register(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree()));

        // Behaviours whose object becomes active wake (Awake once, then OnEnable); those whose
        // object becomes inactive get OnDisable.
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (var g in Subtree().ToList())
            {
                if (was.Contains(g) == g.activeInHierarchy) continue;
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy) Engine.Wake(b);
                    else if (b.enabled && b.awake) Engine.Send(b, "OnDisable");
                }
            }
        }

        // Active objects only, by name or by a "parent/child" path.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, parts));
        }

        static bool Matches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t is null || t.name != parts[i]) return false;
            return true;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();
        Transform _parent;

        public Vector3 position;
        public Vector3 eulerAngles;
        public Quaternion rotation => new Quaternion { euler = eulerAngles };

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy)
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }
}
