/*
 * Singleton cache of instantiated UI prefabs, looked up by GameObject name. States and UIManager
 * fetch their objects and dialogs through FindComponent, so each name is instantiated once and
 * then reused until it is removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIOjectManager : SingletonUnity<UIOjectManager>
{
    public List<GameObject> mGameObejcts;
    private string path = "UI/";

    protected override void Awake()
    {
        base.Awake();
        Debug.Log("UIOjectManager");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// On a cache miss, the prefab loads from "UI/"+name. The new instance is named by that name, so
    /// a later lookup by the same name finds it again.
    /// </summary>
    public T FindComponent<T>(string name) where T : Component
    {
        GameObject obj = FindGameObject(name, mGameObejcts);
        if (obj != null)
        {
            return obj.GetComponent(typeof(T)) as T;
        }
        else
        {
            GameObject prefab = Resources.Load(path + name) as GameObject;
            GameObject ins = GameObject.Instantiate(prefab) as GameObject;
            // Instantiate gives the clone a (Clone) suffix, and this rename replaces it with the
            // plain name.
            ins.name = name;
            ins.transform.parent = this.transform;
            ins.transform.localScale = Vector3.one;

            mGameObejcts.Add(ins);
            return ins.GetComponent(typeof(T)) as T;
        }
    }

    public void Remove(GameObject obj)
    {
        // After removal, the next FindComponent for that name loads a fresh instance.
        mGameObejcts.Remove(obj);
    }

    ///根据名字市查找子物体
    public static GameObject FindGameObject(string name, List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = list[i];
            // Destroyed objects compare equal to null in Unity and are skipped; the first name
            // match wins.
            if (obj == null)
                continue;
            if (string.IsNullOrEmpty(obj.name))
                continue;
            if (obj.name.Equals(name))
            {
                return obj;
            }
        }
        return null;
    }
}
