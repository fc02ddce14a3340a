/*
 * Synchronous state for the UIPause object. Resume reruns the object's Enter and Suspend its Exit,
 * so returning to the pause screen repeats the full setup, including the timeScale freeze.
 */
using Dorvotra.UI;

public class UIPausestate : UINormalState
{
    private string rootObjectName = "UIPause";

    public override string Key()
    {
        return "UIPause";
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
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);     
    }

    public override void Suspend(UIState state, params object[] objects)
    {
        SingletonUnity<UIOjectManager>.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);    
    }
}
