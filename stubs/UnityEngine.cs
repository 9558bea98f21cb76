// Stand-in for the Unity engine: the members src/ calls, read-outs of their results, and Engine,
// which fills fields as a scene load does and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Component { public GameObject gameObject { get; internal set; } }

public class MonoBehaviour : Component
{
    internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal bool awake, started;

    // Messages are found by name, private ones included; a behaviour without one is skipped.
    internal void Send(string message) =>
        GetType().GetMethod(message, Any)?.Invoke(this, null);

    // Awake comes once, the first time the GameObject is active; OnEnable each time it is shown.
    internal void Enable()
    {
        if (!awake)
            Send("Awake");
        awake = true;
        Send("OnEnable");
    }
}

public class Transform : Component
{
    public readonly List<Transform> children = new();

    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class RectTransform : Component { }

public class Sprite { }

public class Animator : Component
{
    // The state it was last told to play, so what shows can be read.
    public string state { get; private set; }

    public void Play(string stateName) => state = stateName;
}

public class GameObject
{
    internal static readonly List<GameObject> all = new();
    readonly List<Component> components = new();
    public readonly string name;
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    internal List<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>().ToList();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        bool shown = value && !activeSelf;
        activeSelf = value;
        if (shown)
            behaviours.ForEach(behaviour => behaviour.Enable());
    }
}

public static class Engine
{
    // Fills a field by name, public or private, as Unity's scene loader does.
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, MonoBehaviour.Any).SetValue(target, value);

    // One frame: a behaviour of an active GameObject gets Awake and OnEnable if it has had none,
    // Start on its first frame, then Update each frame.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (GameObject gameObject in GameObject.all.ToList())
            foreach (MonoBehaviour behaviour in gameObject.behaviours.TakeWhile(_ => gameObject.activeSelf))
            {
                if (!behaviour.awake)
                    behaviour.Enable();
                if (!behaviour.started)
                    behaviour.Send("Start");
                behaviour.started = true;
                behaviour.Send("Update");
            }
    }

    // An empty scene: no GameObjects, no touches.
    public static void Clear()
    {
        GameObject.all.Clear();
        Input.touches = new Touch[0];
    }
}

public static class Time { public static float deltaTime; }

public static class Screen { public static int height = 1080; }

public enum TouchPhase { Began, Moved, Ended }

public struct Touch { public TouchPhase phase; public Vector3 position; }

// This frame's touches, set by the device's part.
public static class Input
{
    public static Touch[] touches = new Touch[0];

    public static int touchCount => touches.Length;

    public static Touch GetTouch(int index) => touches[index];
}

public struct Vector3 { public float x, y; }

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

public static class Application
{
    // There is no browser here: the URL is printed on standard output.
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
}
