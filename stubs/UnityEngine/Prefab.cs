// Stand-in for the Unity 4 engine (UnityEngine): Resources, TextAsset, and prefabs built from JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

/// <summary>Loads Resources/PATH.json as a prefab, Resources/PATH.csv or .txt as a TextAsset.</summary>
public static class Resources
{
    public static Object Load(string path)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        string name = Path.GetFileName(path);
        if (File.Exists(file + ".json"))
        {
            return new GameObject(name, false) { prefab = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement.Clone() };
        }
        // Only .json prefabs and .csv or .txt text are found; Unity also loads other text
        // extensions such as .xml or .bytes as a TextAsset, but here they give null.
        string text = new[] { file + ".csv", file + ".txt" }.FirstOrDefault(File.Exists);
        return text == null ? null : new TextAsset { name = name, bytes = File.ReadAllBytes(text) };
    }
}

/// <summary>A text file asset.</summary>
public class TextAsset : Object
{
    public byte[] bytes { get; internal set; }

    public string text => System.Text.Encoding.UTF8.GetString(bytes);
}

/// <summary>Builds a live object tree from a prefab's JSON, binds its fields, then wakes it.</summary>
internal static class Prefab
{
    static readonly Dictionary<string, Type> types = new();

    public static GameObject Build(JsonElement json, string name)
    {
        List<(Component, JsonElement)> made = new();
        GameObject root = Create(json, null, made, name);
        root.name = name + "(Clone)";
        root.prefab = json;
        foreach ((Component c, JsonElement fields) in made)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = c.GetType().GetField(p.Name, BindingFlags.Public | BindingFlags.Instance)
                    ?? throw new InvalidOperationException($"Prefab {name}: {c.GetType().Name} has no public field {p.Name}");
                f.SetValue(c, Value(f.FieldType, p.Value, root, name));
            }
        }
        // Awake goes to every built component, even those under an inactive object, while Unity
        // holds Awake back until the object first becomes active.
        made.ForEach(m => Messages.Send(m.Item1, "Awake"));
        return root;
    }

    static GameObject Create(JsonElement e, Transform parent, List<(Component, JsonElement)> made, string prefab)
    {
        GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
        go.transform.parent = parent;
        go.transform.localPosition = e.TryGetProperty("position", out JsonElement p) ? (Vector3)Value(typeof(Vector3), p, null, null) : Vector3.zero;
        go.active = !e.TryGetProperty("active", out JsonElement a) || a.GetBoolean();
        if (e.TryGetProperty("components", out JsonElement cs))
        {
            foreach (JsonProperty c in cs.EnumerateObject())
            {
                Type t = FindType(c.Name) ?? throw new InvalidOperationException($"Prefab {prefab}: no component type {c.Name} (on '{go.name}')");
                made.Add((t == typeof(Transform) ? go.transform : go.Attach(t, false), c.Value));
            }
        }
        if (e.TryGetProperty("children", out JsonElement children))
        {
            foreach (JsonElement child in children.EnumerateArray())
            {
                Create(child, go.transform, made, prefab);
            }
        }
        return go;
    }

    static Type FindType(string name)
    {
        if (!types.TryGetValue(name, out Type type))
        {
            type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t != null && t.Name == name
                && (t.Namespace == null || t.Namespace == "UnityEngine") && typeof(Component).IsAssignableFrom(t));
            if (type != null)
            {
                types[name] = type;
            }
        }
        return type;
    }

    static Type[] Types(Assembly asm)
    {
        try
        {
            return asm.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types;
        }
    }

    /// A field value: paths bind objects of the prefab, arrays bind arrays and lists, the rest are plain values.
    static object Value(Type t, JsonElement v, GameObject root, string prefab)
    {
        if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && v.ValueKind == JsonValueKind.String)
        {
            Transform tr = root.transform.Find(v.GetString());
            Object found = t == typeof(GameObject) ? tr?.gameObject : tr?.GetComponent(t);
            return found ?? throw new InvalidOperationException($"Prefab {prefab}: no {t.Name} at path '{v.GetString()}'");
        }
        Type item = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        if (item != null && v.ValueKind == JsonValueKind.Array)
        {
            Array arr = Array.CreateInstance(item, v.GetArrayLength());
            for (int i = 0; i < arr.Length; i++)
            {
                arr.SetValue(Value(item, v[i], root, prefab), i);
            }
            return t.IsArray ? arr : Activator.CreateInstance(t, arr);
        }
        if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
        {
            float[] f = v.EnumerateArray().Select(x => x.GetSingle()).Concat(new[] { 0f, 0f, 0f, 1f }.Skip(v.GetArrayLength())).ToArray();
            return t == typeof(Vector2) ? new Vector2(f[0], f[1]) : t == typeof(Vector3) ? new Vector3(f[0], f[1], f[2]) : new Color(f[0], f[1], f[2], f[3]);
        }
        return v.ValueKind switch
        {
            JsonValueKind.String when t.IsEnum => Enum.Parse(t, v.GetString()),
            JsonValueKind.Number when t.IsEnum => Enum.ToObject(t, v.GetInt64()),
            JsonValueKind.Number => Convert.ChangeType(v.GetDouble(), t),
            JsonValueKind.String => v.GetString(),
            JsonValueKind.True or JsonValueKind.False => v.GetBoolean(),
            JsonValueKind.Null => null,
            _ => throw new InvalidOperationException($"Prefab {prefab}: cannot set a {t.Name} from {v}"),
        };
    }
}
