/*
 * Stand-in for the Unity engine, the host that loads the game's scripts; it is not part of the
 * game. Objects, components and the transform hierarchy, with only what the game and its host use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A deep copy with children and components, placed at the original's world position.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = original.Copy();
            copy.transform.position = original.transform.position;
            return copy;
        }

        /// <summary>Takes the object out of the hierarchy, so nothing finds, updates or hits it again.</summary>
        public static void Destroy(Object obj)
        {
            var t = ((GameObject)obj).transform;
            (t.parent == null ? Transform.roots : t.parent.children).Remove(t);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Transform.roots.Add(transform);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Finds a root object by name, or an object below it by a path such as "FX/coin".</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/', 2);
            var root = Transform.roots.Find(r => r.gameObject.name == names[0]);
            return (names.Length == 1 ? root : root?.Find(names[1]))?.gameObject;
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.components.AddRange(components.Where(c => !(c is Transform)).Select(c => c.CopyTo(copy)));
            foreach (var child in transform.children)
            {
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Every active object whose parents are all active, parents first.</summary>
        internal static IEnumerable<GameObject> Active(IEnumerable<Transform> level)
        {
            foreach (var t in level.Where(t => t.gameObject.activeSelf).ToList())
            {
                yield return t.gameObject;
                foreach (var o in Active(t.children))
                {
                    yield return o;
                }
            }
        }
    }

    /// <summary>Position and scale without rotation: world = parent's world position + parent's world scale * local.</summary>
    public class Transform : Component
    {
        internal static List<Transform> roots = new List<Transform>();
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                var d = parent == null ? value : value - parent.position;
                var s = parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            (parent == null ? roots : parent.children).Remove(this);
            parent = newParent;
            (parent == null ? roots : parent.children).Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>A child by name, or a descendant by a path such as "a/b"; null when there is none.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
            {
                t = t?.children.Find(c => c.gameObject.name == n);
            }
            return t;
        }

        /// <summary>The world box of a size centred on this transform.</summary>
        internal Bounds Box(Vector2 size)
        {
            var half = Vector3.Scale(new Vector3(size.x, size.y), lossyScale) * 0.5f;
            return new Bounds { min = position - half, max = position + half };
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Send(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.Resume(routine);
    }
}
