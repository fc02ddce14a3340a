/*
 * Each lifecycle call finds the root object by name through UIOjectManager at that moment and
 * passes the state and arguments straight through. Key is the name this state is looked up with.
 */
using Dorvotra.UI;

/// <summary>
/// Forwards state changes to the "UIEquipitemRequest" object.
/// </summary>
public class UIEquipitemRequestState : UINormalState
{
    /// <summary>
    /// Must equal the scene object's name, or the lookup finds nothing to forward to.
    /// </summary>
    private string rootObjectName = "UIEquipitemRequest";

    public override string Key()
    {
        return "UIEquipitemRequest";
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
