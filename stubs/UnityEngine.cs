// A stand-in for the Unity engine, not the engine itself: only the members that the scripts in src/
// call, doing the work that they rely on, and what the host (example/ and the tests) needs to
// register the scenes, set the input and run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Destroy takes effect at the end of the frame
        public static void Destroy(Object o) => Engine.pending.Add(o);

        public override string ToString() => name;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Neither Awake nor OnEnable runs here, unlike Unity, which runs them during
            // AddComponent on an active object. The first call a script gets here is Start in the
            // next Engine.Frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Objects have no parents here, so the search ends at the object itself
        public T GetComponentInParent<T>() => GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            instance.Call("OnEnable");
            return instance;
        }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class Light : Behaviour
    {
        public float intensity;
    }

    public class AudioSource : Behaviour
    {
        float level;

        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main =>
            Engine.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        // Pixels from the screen's centre to a point one unit ahead, on a 1280 x 720 screen
        float Focal => 360 / MathF.Tan(fieldOfView * MathF.PI / 360);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            // Transform holds no rotation here, so the camera always looks along +z; Unity
            // projects with the camera's rotation.
            return new Vector3(640 + d.x * Focal / d.z, 360 + d.y * Focal / d.z, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 640) * position.z / Focal, (position.y - 360) * position.z / Focal, position.z);

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
    }

    public static class Physics
    {
        // We hit the nearest box collider that the ray enters within maxDistance
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var o in Engine.objects.Where(o => o.active))
            {
                var box = o.GetComponent<BoxCollider>();
                if (!box) continue;
                // near and maxDistance are measured in lengths of ray.direction, which this Ray
                // keeps as given; Unity's Ray normalises its direction, so there the distance is
                // in world units. Only unrotated, unscaled BoxColliders are tested here.
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float a = (o.transform.position[i] - box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    float b = (o.transform.position[i] + box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (!(near <= far)) continue;
                maxDistance = near;
                hitInfo.transform = o.transform;
            }
            return hitInfo.transform;
        }
    }

    public enum KeyCode { Space, LeftControl, Escape, A, D }

    public static class Input
    {
        // The host sets what is held, the scroll and the pointer for each frame
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool leftButton;
        public static float scroll;
        public static Vector3 mousePosition;
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static bool lastLeftButton;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);

        /// <summary>
        /// Any other axis name gives 0 here, whereas Unity throws an ArgumentException for an axis
        /// that isn't set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;

        public static bool GetMouseButtonDown(int button) => button == 0 && leftButton && !lastLeftButton;

        internal static void EndFrame()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastLeftButton = leftButton;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        // The host ends the player after the frame in which this turns true
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    // The host's part: it runs the frames
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pending = new List<Object>();
        static List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double time;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours.Where(b => b))
                b.Call("Update");
            var due = coroutines.Where(c => c.resumeAt <= time).ToList();
            coroutines.RemoveAll(due.Contains);
            // A coroutine whose object is inactive still resumes here; Unity stops an object's
            // coroutines when the object is deactivated.
            foreach (var c in due.Where(c => c.owner))
                Resume(c.owner, c.routine);
            pending.ForEach(Kill);
            pending.Clear();
            Input.EndFrame();
        }

        // A coroutine runs to its next yield, and waits there in scaled time
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Outline : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;

        // The host registers the scenes in build order, each built in code
        public static void SetBuildScenes(params (string name, Action build)[] buildScenes) => scenes = buildScenes.ToList();

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.objects.ToList().ForEach(Engine.Kill);
                active = new Scene { buildIndex = sceneBuildIndex };
            }
            // The scene is built at once, within this call, whereas Unity finishes a LoadScene in
            // the next frame.
            scenes[sceneBuildIndex].build();
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(scenes.FindIndex(s => s.name == sceneName), mode);
    }
}
