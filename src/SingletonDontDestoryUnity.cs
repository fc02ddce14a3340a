using UnityEngine;

/// <summary>
/// A SingletonUnity that is kept across scene loads.
/// </summary>
public class SingletonDontDestoryUnity<T> : SingletonUnity<T> where T : MonoBehaviour
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
