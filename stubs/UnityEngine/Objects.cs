// A stand-in for the Unity engine: objects, components and the scene they live in.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Copies the object and its components into the open scene. Fields that pointed into the
        // original point into the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name here, while Unity adds "(Clone)". Children are
            // not copied here, unlike Unity, which copies the whole hierarchy.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Component clone in copy.components.Skip(1))
            {
                for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object pointed && copies.TryGetValue(pointed, out Object inCopy))
                        {
                            field.SetValue(clone, inCopy);
                        }
                    }
                }
            }
            foreach (Component clone in copy.components.Skip(1))
            {
                Engine.Send(clone, "Awake");
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // This stub destroys only a GameObject, while Unity also removes a component passed
            // here.
            if (obj is GameObject gameObject)
            {
                Engine.Destroy(gameObject, t);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only sets the flag, while Unity also sends OnEnable or OnDisable to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // This stub sends Awake at once even on an inactive object, while Unity waits until
            // the object becomes active.
            if (!prefab)
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }

        public static GameObject Find(string name) => Engine.Shown.FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Shown.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool Gone => gameObject.destroyed;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal float angle;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        // The direction of the x axis after the turn about z; a zero vector leaves no turn.
        public Vector3 right
        {
            get => new Vector3(MathF.Cos(angle), MathF.Sin(angle), 0);
            set => angle = value.x == 0 && value.y == 0 ? 0 : MathF.Atan2(value.y, value.x);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => ReferenceEquals(i.target, this) && i.method == methodName);
    }
}
