/*
 * Drives the "UIStore" object as a coroutine state. Enter and Resume forward the call and yield
 * once. Exit and Suspend first call PreExit or PreSuspend, wait animTime seconds, and only then
 * forward Exit or Suspend, so the leaving animation can play before the screen is hidden or
 * paused.
 */
using System.Collections;
using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// Weapon store coroutine state, keyed "UIStore"; the out animation plays before the screen hides.
/// </summary>
public class UIStoreState : UICoroutineState
{
    private string rootObjectName = "UIStore";

    public override string Key()
    {
        return "UIStore";
    }

    public override IEnumerator Enter(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
        // The forward happens on the coroutine's first step; the yield only lets the coroutine end
        // a frame later.
        yield return null;
    }

    public override IEnumerator Exit(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreExit(state, objects);
        yield return new WaitForSeconds(animTime);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
    }

    public override IEnumerator Resume(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Resume(state, objects);
        yield return null;
    }

    public override IEnumerator Suspend(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreSuspend(state, objects);
        yield return new WaitForSeconds(animTime);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Suspend(state, objects);
    }
}
