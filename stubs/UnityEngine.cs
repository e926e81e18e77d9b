// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): plain, with
// only the types and members that src/ and example/ call. Engine.Frame is the host's side: it runs one
// frame, sending Start and Update as the engine does, advancing the tweens and finishing a scene load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
        public static Vector3 operator /(Vector3 v, float d) { return new Vector3(v.x / d, v.y / d, v.z / d); }

        public override bool Equals(object other) { return other is Vector3 v && v.x == x && v.y == y && v.z == z; }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Contains(Vector3 point)
        {
            return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2
                && Math.Abs(point.z - center.z) <= size.z / 2;
        }

        // A flat box at the object, the given size times its scale.
        internal static Bounds Of(Transform transform, Vector2 size)
        {
            // The box ignores eulerAngles, so a turned collider still tests an upright box, unlike
            // Unity, which turns the box with the object.
            return new Bounds(transform.position, new Vector3(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y), 0f));
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Floor(float f) { return MathF.Floor(f); }
        public static float Ceil(float f) { return MathF.Ceiling(f); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Resources
    {
        // The art is missing: each path loads a blank 1 by 1 unit placeholder named after it.
        public static T Load<T>(string path) where T : Object { return new Sprite(path) as T; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Set by the host for the coming frame; null while no finger is down.
        public static Touch? current;

        public static int touchCount { get { return current.HasValue ? 1 : 0; } }

        /// <summary>
        /// The index is ignored here; in Unity an index past touchCount throws.
        /// </summary>
        public static Touch GetTouch(int index) { return current.Value; }
    }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Copy();
            copy.name += "(Clone)";
            if (copy.activeInHierarchy)
            {
                copy.Enable();
            }
            return copy;
        }

        public static void DestroyImmediate(Object obj) { ((GameObject)obj).End(); }

        // The active game objects and their components of type T, in the order they were made.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, null);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool ended;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && !ended && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = Attach(new Transform());
            all.Add(this);
        }

        /// <summary>
        /// Only an exact name is matched here, while Unity's GameObject.Find also takes a path such
        /// as "a/b".
        /// </summary>
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            // Only OnEnable is sent here; Unity also sends Awake when a script is added to an
            // active object.
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Send("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Deactivating sends nothing in this stub, unlike Unity, which sends OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Enable();
            }
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // OnEnable for this object and each child that is active itself, as they become active.
        internal void Enable()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send("OnEnable");
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Enable();
                }
            }
        }

        // A copy of this object with its components' fields and its children, without a parent.
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components.Where(c => c != transform))
            {
                copy.Attach(component.Copy());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }

        // OnDestroy for each script, once, as the object ends.
        internal void End()
        {
            if (!ended)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Send("OnDestroy");
                }
            }
            transform.parent = null;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.End();
            }
            ended = true;
            all.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // World values: a parent does not move, turn or scale its children.
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name)
        {
            return string.IsNullOrEmpty(name) ? this : children.FirstOrDefault(c => c.gameObject.name == name);
        }

        /// <summary>
        /// Only the z turn is applied; Unity also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles.z += eulers.z; }
    }

    public class Sprite : Object
    {
        public Vector2 size;

        public Sprite(string name, float width = 1f, float height = 1f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        public Bounds bounds { get { return Bounds.Of(transform, size); } }

        internal virtual Vector2 size { get { return new Vector2(); } }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;

        internal override Vector2 size { get { return sprite == null ? new Vector2() : sprite.size; } }
    }

    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }

        public bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)); }
    }

    public class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// This stays 1 by 1 when added, unlike Unity, which fits a new BoxCollider2D to the
        /// object's sprite.
        /// </summary>
        public Vector2 size = new Vector2(1f, 1f);

        public override Bounds bounds { get { return Bounds.Of(transform, size); } }
    }

    public static class Physics2D
    {
        // The active collider containing the point with the lowest z.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// These do nothing here; Unity plays and stops the clip.
        /// </summary>
        public void Play() { }
        public void Stop() { }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// This gives the first active camera, while Unity's Camera.main is the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

        float unitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return new Vector3(transform.position.x + (point.x - Screen.width / 2f) * unitsPerPixel,
                transform.position.y + (point.y - Screen.height / 2f) * unitsPerPixel, transform.position.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            return new Vector3((point.x - transform.position.x) / unitsPerPixel + Screen.width / 2f,
                (point.y - transform.position.y) / unitsPerPixel + Screen.height / 2f, point.z - transform.position.z);
        }
    }

    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            LeanTween.advance(deltaTime);
            SceneManagement.SceneManager.Finish();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: builds the named scene from code.
        public static Action<string> build;

        static string loading;

        public static void LoadScene(string sceneName) { loading = sceneName; }

        // At the end of the frame the current scene's objects end and the host builds the new one.
        internal static void Finish()
        {
            if (loading == null)
            {
                return;
            }
            string sceneName = loading;
            loading = null;
            foreach (GameObject gameObject in GameObject.all.ToList())
            {
                gameObject.End();
            }
            build(sceneName);
        }
    }
}
