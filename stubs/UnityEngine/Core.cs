// A stand-in for the Unity engine: physics parts, camera, input, time, randomness and saves.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    // A box of 1x1 that scales with the object.
    public class Collider2D : Component
    {
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    // Draws nothing: a blank 1x1 placeholder, scaled.
    public class Renderer : Component
    {
        public Bounds bounds => new Bounds { size = new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), 0) };
    }

    // Orthographic: a fixed number of pixels per unit around the camera, which sits at the
    // middle of the screen.
    public class Camera : Component
    {
        public const float pixelsPerUnit = 48, width = 960, height = 540;

        public static Camera main => Engine.Shown.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(transform.position.x + (position.x - width / 2) / pixelsPerUnit, transform.position.y + (position.y - height / 2) / pixelsPerUnit, 0);

        public Vector3 WorldToScreenPoint(Vector3 position) =>
            new Vector3((position.x - transform.position.x) * pixelsPerUnit + width / 2, (position.y - transform.position.y) * pixelsPerUnit + height / 2, 0);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // With a zero direction, this finds a collider under the point, or none.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.Shown.Select(g => g.GetComponent<Collider2D>()).LastOrDefault(c => c != null && Engine.Overlaps(c, origin, new Vector3(0, 0, 0)))
        };
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.tapping;
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // From 0 to 1, both ends included.
        public static float value => source.Next((1 << 24) + 1) / (float)(1 << 24);

        // The top is left out.
        public static int Range(int min, int max) => source.Next(min, max);

        // The top is taken in.
        public static float Range(float min, float max) => min + value * (max - min);
    }

    // Kept in a plain file of key=value lines, so that a save carries over to the next run.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static string loadedPath;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedPath != path)
                {
                    loadedPath = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}
