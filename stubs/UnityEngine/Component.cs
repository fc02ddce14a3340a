// Stand-in for the Unity 4 engine (UnityEngine): Component, Behaviour, MonoBehaviour, Transform, Camera, Animation, ParticleSystem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>A part of a GameObject.</summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public Animation animation => gameObject.animation;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public Component GetComponent(Type type) => gameObject.GetComponent(type);
}

/// <summary>A component that can be switched off.</summary>
public class Behaviour : Component
{
    public bool enabled = true;
}

/// <summary>A script: gets Awake, Start, Update and coroutines from the player loop.</summary>
public class MonoBehaviour : Behaviour
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine co = new Coroutine(this, routine);
        PlayerLoop.coroutines.Add(co);
        co.Step();
        return co;
    }
}

/// <summary>Place in the hierarchy; world position is the parents' positions plus the local one.</summary>
public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new();

    public Vector3 localPosition { get; set; }

    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 localEulerAngles { get; set; }

    /// Setting it keeps the world position.
    public Transform parent
    {
        get => parentT;
        set
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public Vector3 position
    {
        get => parentT == null ? localPosition : parentT.position + localPosition;
        set => localPosition = parentT == null ? value : value - parentT.position;
    }

    public Vector3 eulerAngles
    {
        get => parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles;
        set => localEulerAngles = parentT == null ? value : value - parentT.eulerAngles;
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void DetachChildren() => children.ToList().ForEach(t => t.parent = null);

    /// A direct child by name, or a path of names ("a/b"); "" is this transform.
    public Transform Find(string name)
    {
        Transform t = this;
        foreach (string part in name.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            t = t?.children.Find(c => c.name == part);
        }
        return t;
    }
}

/// <summary>A camera; only its field of view is kept.</summary>
public class Camera : Behaviour
{
    public float fieldOfView = 60f;

    public static Camera main => Object.FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>();

    public static Camera mainCamera => main;
}

/// <summary>Plays named clips; remembers the last one.</summary>
public class Animation : Behaviour
{
    public string playing;

    public bool Play(string clip)
    {
        playing = clip;
        return true;
    }
}

/// <summary>A particle effect that is only on or off.</summary>
public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}
