// Stand-in for the Adunion4Unity ad SDK: logs the request and shows nothing.
using UnityEngine;

/// <summary>The ad SDK: one lazily made instance.</summary>
public class Adunion4Unity
{
    static Adunion4Unity instance;

    public static Adunion4Unity Instance
    {
        get { return instance ?? (instance = new Adunion4Unity()); }
    }

    public void ShowFullScreenAd(string id)
    {
        Debug.Log("Adunion4Unity: full screen ad " + id);
    }
}
