/*
 * Coroutine state that hands each transition to the UIObject named UIMainMission, found or first
 * created by UIOjectManager. Enter and Resume forward at once and yield one frame. Exit and
 * Suspend first call the Pre hook, wait animTime in scaled time, and only then make the final
 * call.
 */
using System.Collections;
using UnityEngine;
using Dorvotra.UI;

public class UIMainmissionState : UICoroutineState
{
    /// <summary>
    /// Used for every lookup, so it must match a prefab name under Resources/UI.
    /// </summary>
    private string rootObjectName = "UIMainMission";

    public override string Key()
    {
        return "UIMainMission";
    }

    public override IEnumerator Enter(UIState state, params object[] objects)//进入
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
        yield return null;
    }

    public override IEnumerator Exit(UIState state, params object[] objects)//退出
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreExit(state, objects);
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
