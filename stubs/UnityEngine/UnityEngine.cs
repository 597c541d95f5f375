// A plain stand-in for the Unity engine, which can't be had here; it is not the engine. It holds only
// what the game's scripts call, written from their calls, and Unity's player loop as one method,
// Object.PlayFrame, that the host calls once a frame. No physics, rendering or other engine part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object
    {
        public string name;

        // Stand-in only: the objects in the open scene. A prefab is kept out of it.
        public static readonly List<GameObject> Scene = new();
        static readonly List<(int frame, GameObject owner, Action run)> scheduled = new();
        static readonly HashSet<MonoBehaviour> begun = new();

        internal static void Schedule(GameObject owner, float delay, Action run)
        {
            scheduled.Add((Time.frames + (int)MathF.Round(delay / Time.deltaTime), owner, run));
        }

        public static void Destroy(GameObject obj, float delay = 0f)
        {
            Schedule(obj, delay, () => Scene.Remove(obj));
        }

        /// <summary>
        /// Here the rotation is ignored and the copy is active even when the original is not.
        /// Components are copied field by field, so a list field is shared with the original. Unity
        /// applies the rotation and copies serialized lists.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            copy.transform.position = position;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

        // Stand-in only: plays one frame of Unity's player loop, with or without a fixed step.
        public static void PlayFrame(bool fixedStep = true)
        {
            var behaviours = FindObjectsOfType<MonoBehaviour>();
            foreach (var message in new[] { "Awake", "Start" })
                foreach (var behaviour in behaviours.Where(b => !begun.Contains(b)))
                    behaviour.Call(message);
            begun.UnionWith(behaviours);
            foreach (var message in new[] { "FixedUpdate", "Update" }.Skip(fixedStep ? 0 : 1))
                foreach (var behaviour in behaviours)
                    behaviour.Call(message);
            Input.pressed = false;
            Time.frames++;
            foreach (var due in scheduled.Where(s => s.frame <= Time.frames).ToList())
            {
                scheduled.Remove(due);
                if (Scene.Contains(due.owner))
                    due.run();
            }
        }

        // Stand-in only: empties the scene, for tests.
        public static void ClearScene()
        {
            Scene.Clear();
            scheduled.Clear();
            begun.Clear();
            Time.frames = 0;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Scene.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Here this sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Scene.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Schedule(gameObject, time, () => Call(methodName));

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3();
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s, unlike Unity's measured frame time.
        /// </summary>
        public const float deltaTime = 0.02f;
        internal static int frames;
        public static float time => frames * deltaTime;
    }

    public enum TouchPhase { Began, Moved, Stationary }

    public static class Input
    {
        // Stand-in only: the host feeds the finger's screen position, whether it is held, and whether
        // it went down in this frame (PlayFrame clears that).
        public static Vector3 mousePosition;
        public static bool held, pressed;

        /// <summary>
        /// The button argument is ignored here; Unity checks the given button.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => pressed;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth, pixelHeight;

        /// <summary>
        /// Returns the first active camera whatever its tag; Unity requires the MainCamera tag.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        // Orthographic: the screen centre maps to the camera's position, the screen height spans
        // 2 × orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unit,
                centre.y + (position.y - pixelHeight / 2f) * unit, centre.z + position.z);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component { public Sprite sprite; }

    /// <summary>
    /// Nothing moves a body by its velocity here, unlike Unity's physics.
    /// </summary>
    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D { }

    public class LineRenderer : Component
    {
        readonly List<Vector3> points = new();

        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value)
                    points.Add(Vector3.zero);
                points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Sprite sprite; }

    public class Text : Component { public string text; }
}
