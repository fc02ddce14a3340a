/*
 * Coroutine state that forwards each screen transition to the UIObject registered as "UILottery".
 * Enter and Resume forward at once and then yield one frame. Exit and Suspend first run the
 * matching pre step, which plays the out-animation, then wait animTime seconds and only then hide
 * the object.
 */
using UnityEngine;
using System.Collections;
using Dorvotra.UI;

public class UILotteryState : UICoroutineState {

    /// <summary>
    /// Must match the root object's name in UIOjectManager.
    /// </summary>
    private string rootObjectName = "UILottery";

    public UILotteryState() {
    }

    /// <summary>
    /// UIMainMenuManager registers this state under the same "UILottery" key.
    /// </summary>
    public override string Key() {
        return "UILottery";
    }

    public override IEnumerator Enter(Dorvotra.UI.UIState state, params object[] objects) {

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);

        yield return null;
    }

    public override IEnumerator Exit(Dorvotra.UI.UIState state, params object[] objects) {

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreExit(state, objects);
        // The wait lets the out-animation finish before Exit deactivates the object.
        yield return new WaitForSeconds(animTime);
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);

    }

    public override IEnumerator Resume(Dorvotra.UI.UIState state, params object[] objects) {

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Resume(state, objects);

        yield return null;
    }

    public override IEnumerator Suspend(Dorvotra.UI.UIState state, params object[] objects) {

        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).PreSuspend(state, objects);
        yield return new WaitForSeconds(animTime);
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Suspend(state, objects);


    }


}
