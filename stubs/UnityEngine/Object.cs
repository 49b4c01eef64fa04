// Stand-in for the Unity engine's objects: game objects holding components, the engine calling a
// new component's Awake, and the engine's view of a destroyed object as null. The host sets the
// camera and the time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name = "";
    internal bool m_destroyed;

    /// <summary>
    /// Takes effect at once, whereas Unity destroys the object only after the current update loop;
    /// a game object's components are marked along with it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.m_destroyed = true;
        if (obj is GameObject gameObject) gameObject.m_components.ForEach(component => component.m_destroyed = true);
    }

    public static implicit operator bool(Object exists) => exists is not null && !exists.m_destroyed;

    public static bool operator ==(Object x, Object y) => x ? y && ReferenceEquals(x, y) : !y;

    public static bool operator !=(Object x, Object y) => !(x == y);

    public override bool Equals(object other) => this == other as Object;

    public override int GetHashCode() => base.GetHashCode();
}

public class GameObject : Object
{
    internal readonly List<Component> m_components = new();

    public GameObject(string name = "")
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        m_components.Add(component);
        component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(component, null);
        return component;
    }

    public T GetComponent<T>() => m_components.Where(component => component).OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward = Vector3.forward;
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
}

public class Camera : Behaviour
{
    public static Camera main;
}

public static class Time
{
    public static float time;
}
