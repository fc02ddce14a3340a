/*
 * All four lifecycle calls look the root object up by name through UIOjectManager anew and pass
 * the state and arguments through untouched. Key gives the name this state is found by.
 */
using Dorvotra.UI;

/// <summary>
/// Forwards state changes to the "UIDailyBouns" object.
/// </summary>
public class UIDailyBounsState : UINormalState
{
    /// <summary>
    /// Must equal the scene object's name, or the lookup finds nothing to forward to.
    /// </summary>
    private string rootObjectName = "UIDailyBouns";

    public override string Key()
    {
        return "UIDailyBouns";
    }

    public override void Enter(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
    }

    public override void Exit(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
    }

    public override void Resume(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Resume(state, objects);
    }

    public override void Suspend(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Suspend(state, objects);
    }
}
