/*
 * Base class for the UI root objects that states drive. Enter and Exit must be implemented, and
 * the other transition hooks default to doing nothing. The helper methods route back into the
 * UIManager singleton, so an object can change or read the state without holding a reference.
 * SetTopMenu passes the current state name on to the top menu.
 */
using UnityEngine;

using Dorvotra.UI;

public abstract class UIObject : MonoBehaviour
{
    protected bool isGuideEnabel = false;

    public abstract void Enter(UIState state, params object[] objects);

    public abstract void Exit(UIState state, params object[] objects);

    public virtual void PreExit(UIState state, params object[] objects)
    {

    }

    public virtual void PreEnter(UIState state, params object[] objects)
    {

    }

    public virtual void Resume(UIState state, params object[] objects)
    {
        
    }

    public virtual void PreSuspend(UIState state, params object[] objects)
    {

    }

    public virtual void Suspend(UIState state, params object[] objects)
    {

    }

    public virtual void OnDoAction(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        
    }

    public virtual void Reset(bool isEnable)
    {

    }

    public virtual void SendMessage(params object[] obejcts)
    {

    }

    /// <summary>
    /// Only stores the flag; nothing in this class reads isGuideEnabel.
    /// </summary>
    public virtual void SetGuideEvent(bool isEnable)
    {
         isGuideEnabel = isEnable; 
    }

    public virtual void GoNextState(string name, params object[] objects)
    {
        SingletonUnity<UIManager>.Instance.GoNext(name, objects);
    }

    public virtual void GoNextState(string name, bool isParallel, params object[] objects)
    {      
        SingletonUnity<UIManager>.Instance.GoNext(name, isParallel, objects);
    }

    public virtual void BackState(params object[] objects)
    {
        SingletonUnity<UIManager>.Instance.Back(objects);
    }

    public virtual UIState getCurrentState()
    {
        return SingletonUnity<UIManager>.Instance.currentState;
    }

    public string getCurrentStateName()
    {
        return SingletonUnity<UIManager>.Instance.currStateName;
    }

    public void SetTopMenu(params object[] objects)
    {
        SingletonUnity<UITopMenuObject>.Instance.Enter(getCurrentStateName(), objects);
     }

    public void SetAmbientColor(bool open)
    {
        // Does nothing when no LightCullMask instance exists, so callers need not check for one.
        if (SingletonUnity<LightCullMask>.Exists)
        {
            SingletonUnity<LightCullMask>.Instance.SetAmbientColor(open);
        }
    } 
}
