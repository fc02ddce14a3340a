// Stand-in for iTween: MoveTo and RotateTo, linear over "time" seconds.
using System;
using System.Collections;
using UnityEngine;

/// <summary>Moves or turns its object to a target over a time, then removes itself.</summary>
public class iTween : MonoBehaviour
{
    bool rotate;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Add(target, false, (Vector3)args["position"], args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Add(target, true, (Vector3)args["rotation"], args);
    }

    static void Add(GameObject target, bool rotate, Vector3 to, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.from = rotate ? target.transform.eulerAngles : target.transform.position;
        tween.to = to;
        // Keys other than position, rotation and time, such as delay, easetype or oncomplete, are
        // ignored here, though iTween honours them.
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        bool done = time <= 0f || elapsed >= time;
        Vector3 value = done ? to : Vector3.Lerp(from, to, elapsed / time);
        if (rotate)
        {
            transform.eulerAngles = value;
        }
        else
        {
            transform.position = value;
        }
        if (done)
        {
            Destroy(this);
        }
    }
}
