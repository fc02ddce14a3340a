// Stand-in for the app store used for in-app purchases. It answers unpaid: Pays is false, and
// nothing in the game or the host sets it; only a test's own call may set it to true.
using System;
using UnityEngine;

/// <summary>The app store: a purchase is paid only while Pays is true.</summary>
public static class AppStore
{
    public static bool Pays;

    public static void Buy(string productId, Action<string> onPaid, Action<string> onFailed)
    {
        Debug.Log("AppStore: buy " + productId + (Pays ? " paid" : " not paid"));
        if (Pays)
        {
            onPaid(productId);
        }
        else
        {
            onFailed(productId);
        }
    }
}
