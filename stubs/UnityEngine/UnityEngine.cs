// A plain stand-in for Unity's engine, which doesn't run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Experimental.Rendering;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;

    public static Vector2 down => new(0, -1);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

    public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 velocity, float smoothTime) =>
        new(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
            Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime));
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) =>
        new(Mathf.SmoothDamp(current.x, target.x, ref velocity.x, smoothTime),
            Mathf.SmoothDamp(current.y, target.y, ref velocity.y, smoothTime),
            Mathf.SmoothDamp(current.z, target.z, ref velocity.z, smoothTime));
}

public record struct Vector2Int(int x, int y);

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Mathf
{
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static int RoundToInt(float f) => (int)MathF.Round(f);

    // A critically damped spring, solved exactly.
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
        float omega = 2 / smoothTime, t = Time.deltaTime, rate = currentVelocity + omega * (current - target);
        float decay = MathF.Exp(-omega * t);
        currentVelocity = (currentVelocity - omega * rate * t) * decay;
        return target + (current - target + rate * t) * decay;
    }
}

public static class Random
{
    public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.NextSingle();
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Screen
{
    public static int width = 1920, height = 1080;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original) => Copy(original, null, original.transform.position);

    /// <summary>
    /// The rotation argument is ignored in this stub, unlike Unity, which applies it to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Copy(original, null, position);

    /// <summary>
    /// Only records the object in Host.destroyed; Host.Step later drops GameObjects from the scene
    /// but does nothing more to other objects, whereas Unity destroys any Object, assets and
    /// components included.
    /// </summary>
    public static void Destroy(Object obj) => Host.destroyed.Add(obj);

    static GameObject Copy(GameObject original, Transform parent, Vector3 position)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
        // Components are copied shallowly, so their reference fields keep pointing at the
        // originals' targets, unlike Unity, which remaps references inside the copied hierarchy to
        // the copies.
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        (copy.transform.parent, copy.transform.position) = (parent, position);
        Host.scene.FindAll(o => o.transform.parent == original.transform).ForEach(o => Copy(o, copy.transform, o.transform.position));
        return copy;
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Host.scene.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    /// <summary>
    /// Only sets the flag in this stub; Unity also calls OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A method that no component has is skipped silently here, unlike Unity, whose default options
    /// log an error when nothing receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => Host.Call(c, methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    /// <summary>
    /// Each position is stored on its own and doesn't follow the parent, unlike Unity, where moving
    /// a parent moves its children.
    /// </summary>
    public Vector3 position, eulerAngles, localScale = Vector3.one;
    public Transform parent;

    public Vector3 up => new(-MathF.Sin(eulerAngles.z * MathF.PI / 180), MathF.Cos(eulerAngles.z * MathF.PI / 180), 0);
}

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(routine).Next();
}

public class Coroutine(IEnumerator routine)
{
    internal float due;

    internal Coroutine Next()
    {
        Host.routines.Remove(this);
        if (routine.MoveNext())
        {
            // Any yield but WaitForSeconds, WaitForEndOfFrame included, resumes at the next Step;
            // Unity resumes WaitForEndOfFrame at the end of the same frame.
            due = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            Host.routines.Add(this);
        }
        return this;
    }
}

public record WaitForSeconds(float seconds);

public class WaitForEndOfFrame;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1;

    public Vector2 position => transform.position;
}

public class Collider2D : Component
{
    public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>() ?? transform.parent?.GetComponent<Rigidbody2D>();
}

public class Camera : Component
{
    public float orthographicSize;
    public RenderTexture targetTexture;
}

public class ScriptableObject : Object;

public class Texture : Object;

public class RenderTexture(RenderTextureDescriptor desc) : Texture
{
    public int width = desc.width, height = desc.height;
    bool created = true;

    public void Release() => created = false;
    public bool IsCreated() => created;
}

public record struct RenderTextureDescriptor(int width, int height, GraphicsFormat graphicsFormat, int depthBufferBits);

public class Material : Dictionary<string, Texture>
{
    public void SetTexture(string name, Texture value) => this[name] = value;
}

public record AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
{
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
        new(timeStart, valueStart, timeEnd, valueEnd);

    public float Evaluate(float time) =>
        valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
}

public class SerializeField : Attribute;

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
    public int order;
}

// The host's loop, which Unity has no public twin of.
public static class Host
{
    public static List<GameObject> scene = new();
    internal static List<Coroutine> routines = new();
    public static List<Object> destroyed = new();

    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Step(float deltaTime)
    {
        var waiting = routines.ToList();
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var behaviour in Components<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        Components<MonoBehaviour>().ForEach(b => Call(b, "FixedUpdate"));
        Components<Rigidbody2D>().ForEach(b => b.transform.position += (Vector3)(b.velocity * deltaTime));
        Components<MonoBehaviour>().ForEach(b => Call(b, "Update"));
        waiting.FindAll(r => r.due <= Time.time).ForEach(r => r.Next());
        destroyed.ForEach(o => (o as GameObject)?.components.ForEach(c => Call(c, "OnDestroy")));
        scene.RemoveAll(destroyed.Contains);
        destroyed.RemoveAll(o => o is GameObject);
    }

    public static void Clear()
    {
        scene.Clear();
        routines.Clear();
        destroyed.Clear();
    }

    // Fills a [SerializeField] field, as a scene file would.
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, Members).SetValue(target, value);

    internal static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, Members)?.Invoke(target, args);

    static List<T> Components<T>() => scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
}
