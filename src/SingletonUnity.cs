using UnityEngine;

/// <summary>
/// The one T of the scene: the registered one, else one found in the scene, else a copy of the
/// prefab UI/TYPENAME when there is one, else a new GameObject with T. Awake registers it and
/// OnDestroy clears it.
/// </summary>
public class SingletonUnity<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType(typeof(T)) as T;
            }
            if (instance == null)
            {
                Object prefab = Resources.Load("UI/" + typeof(T).Name);
                GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject(typeof(T).Name);
                instance = go.GetComponent<T>() ?? go.AddComponent<T>();
            }
            return instance;
        }
    }

    public static bool Exists
    {
        get { return instance != null; }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
