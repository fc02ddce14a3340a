// Stand-in for NGUI: NGUITools (SetActive, AddMyChild, MarkParentAsChanged).
using UnityEngine;

/// <summary>NGUI's helpers for showing objects and moving them under a parent.</summary>
public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>Puts an existing object under parent, at the origin, unscaled and active.</summary>
    public static GameObject AddMyChild(GameObject parent, GameObject child)
    {
        Transform t = child.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        SetActive(child, true);
        return child;
    }

    public static void MarkParentAsChanged(GameObject go) { } // no panels to re-find here
}
