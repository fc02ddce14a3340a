using UnityEngine;

/// <summary>
/// The path that the camera and the player walk along: its points come from the prefab, and a
/// place on it is a part of its length, facing along the path.
/// </summary>
public class CameraPath : MonoBehaviour
{
    public Transform[] points;

    private float[] lengths;

    /// <summary>
    /// Measures the path; with isReset it is measured again even when it was before.
    /// </summary>
    public void InitCurve(bool isReset)
    {
        if (lengths != null && !isReset)
        {
            return;
        }
        lengths = new float[points.Length];
        for (int i = 1; i < points.Length; i++)
        {
            lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1].position, points[i].position);
        }
    }

    public void Evaluate(float t, ref Vector3 position, ref Quaternion rotation)
    {
        InitCurve(false);
        float length = Mathf.Clamp01(t) * lengths[lengths.Length - 1];
        int i = 1;
        while (i < points.Length - 1 && lengths[i] < length)
        {
            i++;
        }
        Vector3 from = points[i - 1].position;
        Vector3 to = points[i].position;
        float segment = lengths[i] - lengths[i - 1];
        position = Vector3.Lerp(from, to, segment > 0f ? (length - lengths[i - 1]) / segment : 0f);
        rotation = Quaternion.Euler(0f, Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg, 0f);
    }
}
