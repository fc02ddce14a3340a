/*
 * Same pattern as the mission state, but bound to the UIMainMenu object. Each call fetches that
 * object through UIOjectManager, which instantiates it from Resources on first use. Exit and
 * Suspend split into a Pre call, a wait of animTime scaled seconds, and the final call. Reset
 * forwards isEnable unchanged.
 */
using System.Collections;
using UnityEngine;
using Dorvotra.UI;

public class UIMainState : UICoroutineState
{
    private string rootObjectName = "UIMainMenu"; 

    public override string Key()
    {
        return "UIMainMenu";
    }

    public override IEnumerator Enter(UIState state, params object[] objects)//进入
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
        yield return null;
    }

    public override IEnumerator Exit(UIState state, params object[] objects)//退出
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreExit(state, objects);
        // WaitForSeconds runs on scaled time, so a lowered Time.timeScale lengthens this pause in
        // real seconds.
        yield return new WaitForSeconds(animTime);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
    }

    public override void Reset(bool isEnable)//重新设置
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Reset(isEnable);
    }

    public override IEnumerator Resume(UIState state, params object[] objects)//恢复
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Resume(state, objects);
        yield return null;
    }

    public override IEnumerator Suspend(UIState state, params object[] objects)//暂停
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreSuspend(state, objects);
        yield return new WaitForSeconds(animTime);

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Suspend(state, objects);      
    }
}
