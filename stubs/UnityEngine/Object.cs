// Stand-in for the Unity 4 engine (UnityEngine): Object, GameObject, and the calls of engine messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

/// <summary>Base of every engine object; a destroyed object equals null.</summary>
public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object o) => !IsNull(o);

    public override bool Equals(object o) => base.Equals(o);

    public override int GetHashCode() => base.GetHashCode();

    static bool IsNull(Object o) => o is null || o.destroyed;

    public static Object Instantiate(Object original)
    {
        // A TextAsset comes back as the same object, not a copy as in Unity, so a change to one
        // shows in both.
        if (original is TextAsset)
        {
            return original;
        }
        GameObject go = original as GameObject;
        // Only an object loaded through Resources.Load can be copied here; Unity also copies
        // objects already in the scene, but this throws for them.
        if (go?.prefab == null)
        {
            throw new NotSupportedException("Instantiate needs a prefab from Resources.Load: " + original?.name);
        }
        return Prefab.Build(go.prefab.Value, go.name);
    }

    /// <summary>
    /// Removal happens at once, so the object equals null from the next line on; Unity puts actual
    /// destruction off until after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (!obj)
        {
            return;
        }
        List<GameObject> tree = obj is GameObject go ? go.Tree(true) : new List<GameObject>();
        List<Component> parts = obj is Component one ? new List<Component> { one } : tree.SelectMany(g => g.components).ToList();
        parts.ForEach(c => Messages.Send(c, "OnDestroy"));
        foreach (Component c in parts)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            PlayerLoop.behaviours.Remove(c as MonoBehaviour);
        }
        foreach (GameObject g in tree)
        {
            g.destroyed = true;
            g.transform.parentT?.children.Remove(g.transform);
            PlayerLoop.objects.Remove(g);
        }
        obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object obj)
    {
        GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
        if (go != null)
        {
            go.keep = true;
        }
    }

    public static Object FindObjectOfType(Type type) => PlayerLoop.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);

    public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
}

/// <summary>An object of the scene: a transform and a list of components.</summary>
public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal JsonElement? prefab;
    internal bool keep, live;
    bool self = true;

    public GameObject(string name = "New Game Object")
        : this(name, true)
    {
    }

    internal GameObject(string name, bool live)
    {
        this.name = name;
        this.live = live;
        if (live)
        {
            PlayerLoop.objects.Add(this);
        }
        transform = (Transform)Attach(typeof(Transform), false);
    }

    public Transform transform { get; }

    public Animation animation => GetComponent<Animation>();

    public bool active { get => self; set => self = value; }

    public bool activeSelf => self;

    public bool activeInHierarchy => self && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

    /// <summary>
    /// No OnEnable or OnDisable is sent when the state flips, while Unity sends them as an object
    /// turns active or inactive.
    /// </summary>
    public void SetActive(bool value) => self = value;

    public void SetActiveRecursively(bool value) => Tree(true).ForEach(g => g.self = value);

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type) => Attach(type, true);

    public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

    public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

    public void SendMessage(string methodName) => SendMessage(methodName, null);

    /// <summary>
    /// A message that no component handles does nothing here; Unity's default SendMessage logs an
    /// error when there is no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (Component c in components.ToArray())
        {
            Messages.Send(c, methodName, value);
        }
    }

    /// Self and descendants, parents first; inactive ones only when all is true.
    internal List<GameObject> Tree(bool all)
    {
        List<GameObject> list = new();
        if (all || activeInHierarchy)
        {
            list.Add(this);
            foreach (Transform t in transform.children)
            {
                list.AddRange(t.gameObject.Tree(all));
            }
        }
        return list;
    }

    /// Makes a component with empty public lists and arrays, as Unity's serializer leaves them.
    internal Component Attach(Type type, bool awake)
    {
        Component c = (Component)Activator.CreateInstance(type, true);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(c) == null && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
            }
        }
        c.gameObject = this;
        components.Add(c);
        if (live && c is MonoBehaviour b)
        {
            PlayerLoop.behaviours.Add(b);
        }
        if (awake)
        {
            Messages.Send(c, "Awake");
        }
        return c;
    }
}

/// <summary>Finds engine messages (Awake, Update, OnClick...) by name, any visibility, and calls them.</summary>
internal static class Messages
{
    static readonly Dictionary<(Type, string), MethodInfo> cache = new();

    public static void Send(Component c, string name, object arg = null)
    {
        var key = (c.GetType(), name);
        if (!cache.TryGetValue(key, out MethodInfo m))
        {
            for (Type t = key.Item1; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            cache[key] = m;
        }
        if (m != null)
        {
            ParameterInfo[] ps = m.GetParameters();
            Type p = ps.Length == 0 ? null : ps[0].ParameterType;
            object[] args = p == null ? null : new[] { arg ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
