// Stand-in for Unity's engine (UnityEngine), which runs only inside Unity: the members the
// game's scripts call, with Unity's meaning, and no physics, drawing, animation or sound.
// Scenes, frames and messages are run by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // False for null and for a destroyed object, or a component of one.
        public static implicit operator bool(Object o) => o != null && !(o is Component c ? c.gameObject : o).destroyed;

        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed here, at once and with its children, and scripts get
            // OnDisable but no OnDestroy; Unity also destroys components and waits to the end of
            // the frame.
            if (!(obj is GameObject go) || go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.SetActive(false);
            go.destroyed = true;
            Host.objects.Remove(go);
            Host.invokes.RemoveAll(i => i.owner.gameObject == go);
        }

        // Copies the object and its components' field values; the copy wakes when active.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Children are not copied here, unlike Unity, which clones the whole hierarchy; the
            // copy's scale also starts at one instead of the original's.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Skip(1))
            {
                var field = (Component)component.MemberwiseClone();
                field.gameObject = copy;
                if (field is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(field);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal List<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>().ToList();

        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // While a scene loads, its objects wake only once all of them are built (Host.Load).
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Host.loading) return;
            // Only this object's own scripts get Awake, OnEnable or OnDisable; Unity also notifies
            // the children whose active state changes with it.
            foreach (var b in behaviours)
            {
                if (value) b.Wake();
                else if (b.awoken && b.enabled) Host.Send(b, "OnDisable");
            }
            if (!value) Host.routines.RemoveAll(r => r.owner.gameObject == this);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in behaviours) Host.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (enabled) Host.Send(this, "OnEnable");
        }

        // Runs on scaled time, also while the object is inactive; never after it is destroyed.
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        // Runs to its first yield at once; an inactive object starts none.
        public void StartCoroutine(IEnumerator routine)
        {
            // An inactive object returns silently here, where Unity logs an error.
            if (!gameObject.activeInHierarchy) return;
            var r = new Routine { owner = this, steps = routine };
            Host.routines.Add(r);
            r.Step();
        }

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var e = rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
            // Angles are added and wrapped per axis here, whereas Unity composes the rotation in
            // local space.
            rotation = new Quaternion(new Vector3(e.x % 360, e.y % 360, e.z % 360));
        }
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, d = MathF.Sqrt(dx * dx + dy * dy);
            if (d <= maxDistanceDelta) return target;
            return new Vector2(current.x + dx / d * maxDistanceDelta, current.y + dy / d * maxDistanceDelta);
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Keeps the Euler angles, which is all that the scripts turn or hand on.
    public record struct Quaternion(Vector3 eulerAngles);

    public record struct Color(float r, float g, float b, float a = 1);

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
        public override bool keepWaiting => Time.time < until;
    }

    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
        public static int frameCount;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max is never reached here; Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    // Public fields, as Unity's serializer writes them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Loads at once, in the middle of the frame; Unity completes the load in a later frame.
        /// </summary>
        public static void LoadLevel(string name) => Host.Load(name);
    }

    // Nobody is signed in here, so every report fails.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
    }

    public class Sprite : Object { }
    public class Material : Object { public Vector2 mainTextureOffset; }
    public class AudioClip : Object { }
    public class Renderer : Component { public Material material; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color = new Color(1, 1, 1); }
    public class Rigidbody2D : Component { public bool isKinematic; public float gravityScale = 1; public Vector2 velocity; }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { }
    public class Animator : Behaviour { public string state; public void Play(string stateName) => state = stateName; }
    // No sound device: the clip is set, nothing plays.
    public class AudioSource : Behaviour { public AudioClip clip; public void Play() { } }
}
