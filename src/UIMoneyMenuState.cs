/*
 * Coroutine state for the UIMoneyMenu object. It uses the same forward-and-wait scheme as the
 * other menu states, but multiplies the wait by Time.timeScale and has no Reset override.
 */
using System.Collections;
using UnityEngine;
using Dorvotra.UI;

public class UIMoneyMenuState : UICoroutineState
{
    private string rootObjectName = "UIMoneyMenu";

    public override string Key()
    {
        return "UIMoneyMenu";
    }

    public override IEnumerator Enter(UIState state, params object[] objects)//进入
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
        yield return null;
    }

    public override IEnumerator Exit(UIState state, params object[] objects)//退出
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreExit(state, objects);
		// Scaling by timeScale keeps the real wait near animTime. With animTime 0.5 and timeScale
		// 0.5, WaitForSeconds gets 0.25 scaled seconds, which pass in 0.5 real seconds.
		yield return new WaitForSeconds(animTime*Time.timeScale);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
    }

    public override IEnumerator Resume(UIState state, params object[] objects)//恢复
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Resume(state, objects);
        yield return null;
    }

    public override IEnumerator Suspend(UIState state, params object[] objects)//暂停
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreSuspend(state, objects);
		yield return new WaitForSeconds(animTime*Time.timeScale);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Suspend(state, objects);
    }
}
