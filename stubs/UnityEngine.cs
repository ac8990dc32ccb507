// A plain stand-in for the Unity engine: only what src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public record struct Quaternion(float x, float y, float z, float w)
{
    public static Quaternion identity => new(0, 0, 0, 1);
    // v + w t + u x t, where u is the vector part and t = 2 u x v
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var t = new Vector3(2 * (q.y * v.z - q.z * v.y), 2 * (q.z * v.x - q.x * v.z), 2 * (q.x * v.y - q.y * v.x));
        return new(v.x + q.w * t.x + q.y * t.z - q.z * t.y, v.y + q.w * t.y + q.z * t.x - q.x * t.z, v.z + q.w * t.z + q.x * t.y - q.y * t.x);
    }
}

public record struct Color(float r, float g, float b, float a);

public class Object
{
    public string name;
    /// <summary>
    /// Unlike Unity, the copy gets only name, tag, position and rotation: no components, no
    /// "(Clone)" suffix, and it is active even when the original is inactive.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion? rotation = null)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position ?? original.transform.position;
        copy.transform.rotation = rotation ?? original.transform.rotation;
        return copy;
    }
    public static void Destroy(GameObject obj, float t) => Engine.Later(t, () => Engine.Scene.Remove(obj));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    List<Component> components = new();
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.Scene.Add(this);
    }
    /// <summary>
    /// No OnEnable or OnDisable is called here, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    internal IEnumerable<MonoBehaviour> Scripts => components.OfType<MonoBehaviour>();
    /// <summary>
    /// Only OnEnable is called here; Unity also calls Awake when a component is added.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        (c as MonoBehaviour)?.Call("OnEnable");
        return c;
    }
    public void SendMessage(string methodName, object value) => Scripts.ToList().ForEach(b => b.Call(methodName, value));
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public string tag => gameObject.tag;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class Collider : Component
{
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    internal void Call(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    public void Invoke(string methodName, float time) => Engine.Later(time, () => Call(methodName));
    /// <summary>
    /// Each step runs one frame after the last, whatever is yielded; Unity instead waits on yield
    /// instructions such as WaitForSeconds.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            Engine.Later(0, () => StartCoroutine(routine));
    }
}

public static class Time
{
    public static float time, deltaTime;
}

public static class PlayerPrefs
{
    internal static Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Random
{
    static System.Random generator = new();
    // max is left out; with min above max, from max + 1 to min
    public static int Range(int min, int max) => min <= max ? generator.Next(min, max) : generator.Next(max + 1, min + 1);
}

// Not a Unity API: the engine's own part. What is due runs after Update in the first frame past its time.
public static class Engine
{
    public static List<GameObject> Scene = new();
    static List<(float at, Action run)> timers = new();
    internal static void Later(float t, Action run) => timers.Add((Time.time + t, run));
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var scripts = Scene.Where(g => g.activeSelf).SelectMany(g => g.Scripts).Where(b => b.enabled).ToList();
        foreach (var b in scripts.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        foreach (var b in scripts)
            b.Call("Update");
        foreach (var t in timers.Where(t => t.at < Time.time).ToList())
        {
            timers.Remove(t);
            t.run();
        }
    }
    public static void Reset()
    {
        Scene.Clear(); timers.Clear(); PlayerPrefs.ints.Clear(); Time.time = 0;
    }
}
