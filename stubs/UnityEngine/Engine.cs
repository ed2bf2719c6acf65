// A stand-in for the Unity engine: the part of it that runs frames, the way the scripts expect.
// The host (example/) registers the scenes, builds prefabs and calls Frame; nothing is drawn.
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static float time;
        public static bool quit;
        // How each scene is built, by name, as the engine would load it from its scene file.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static string sceneName = "";
        internal static string nextScene;
        internal static bool tapping;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The live objects of the open scene that are active, parents included.
        public static IEnumerable<GameObject> Shown => scene.Where(g => g.activeInHierarchy);

        // An object that stays out of the scene until it is instantiated.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name) { prefab = true };
            scene.Remove(prefab);
            return prefab;
        }

        // One frame: Start, physics and triggers, Update, due invokes, then destroys and a scene load.
        public static void Frame()
        {
            time += deltaTime;
            List<MonoBehaviour> live = Shown.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Physics();
            foreach (MonoBehaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy))
            {
                Send(behaviour, "Update");
            }
            foreach (var due in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                if (!due.target.Gone)
                {
                    Send(due.target, due.method);
                }
            }
            foreach (var due in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(due);
                Kill(due.target);
            }
            if (nextScene != null)
            {
                scene.ForEach(g => g.destroyed = true);
                scene.Clear();
                invokes.Clear();
                destroys.Clear();
                touching.Clear();
                sceneName = nextScene;
                nextScene = null;
                scenes[sceneName]();
            }
        }

        // A touch on the screen at a pixel, seen by the scripts for one frame.
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            tapping = true;
            Frame();
            tapping = false;
        }

        // Runs a handler; as in the engine, an exception is printed and the game goes on.
        public static void Call(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }

        // Calls a script's message, private or public, by name, if the script has it.
        internal static void Send(Component component, string message, params object[] args)
        {
            (Type, string) key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (component is MonoBehaviour && method != null)
            {
                Call(() => method.Invoke(component, args));
            }
        }

        internal static void Destroy(GameObject target, float t) => destroys.Add((target, time + t));

        static void Kill(GameObject target)
        {
            target.destroyed = true;
            scene.Remove(target);
            target.transform.children.ForEach(c => Kill(c.gameObject));
        }

        // Rigidbodies move by their velocity; two colliders that begin to overlap, one of them
        // with a rigidbody, tell the scripts of both.
        static void Physics()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            List<bool> moving = new List<bool>();
            foreach (GameObject g in Shown)
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    g.transform.position += (Vector3)(body.velocity * deltaTime);
                }
                Collider2D collider = g.GetComponent<Collider2D>();
                if (collider != null)
                {
                    colliders.Add(collider);
                    moving.Add(body != null);
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = 0; j < colliders.Count && moving[i]; j++)
                {
                    // A pair of two rigidbodies is seen once, from the first of them.
                    if (j == i || (moving[j] && j < i) || !Overlaps(colliders[i], colliders[j].transform.position, colliders[j].transform.localScale))
                    {
                        continue;
                    }
                    (Collider2D, Collider2D) pair = i < j ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                    {
                        colliders[i].gameObject.components.ForEach(s => Send(s, "OnTriggerEnter2D", colliders[j]));
                        colliders[j].gameObject.components.ForEach(s => Send(s, "OnTriggerEnter2D", colliders[i]));
                    }
                }
            }
            touching = now;
        }

        // Whether a collider's box (1x1, scaled) overlaps a box of the given size at a point.
        internal static bool Overlaps(Collider2D c, Vector3 center, Vector3 size)
        {
            Transform t = c.transform;
            return Math.Abs(t.position.x - center.x) * 2 < Math.Abs(t.localScale.x) + Math.Abs(size.x)
                && Math.Abs(t.position.y - center.y) * 2 < Math.Abs(t.localScale.y) + Math.Abs(size.y);
        }
    }
}
