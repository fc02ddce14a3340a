using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// The screens that have no class of their own: shows and hides its object, sets the top menu,
/// shows what it was opened with, and a click on a button named like a state key goes to that state.
/// </summary>
public class UIScreenObject : UIObject
{
    public UILabel InfoLabel;

    public override void Enter(UIState state, params object[] objects)
    {
        Show(objects);
    }

    public override void Resume(UIState state, params object[] objects)
    {
        Show(objects);
    }

    public override void Exit(UIState state, params object[] objects)
    {
        Hide();
    }

    public override void Suspend(UIState state, params object[] objects)
    {
        Hide();
    }

    private void Show(object[] objects)
    {
        NGUITools.SetActive(gameObject, true);
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);
        if (InfoLabel != null)
        {
            InfoLabel.text = string.Join(" ", objects);
        }
    }

    private void Hide()
    {
        NGUITools.SetActive(gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
    }

    public override void OnDoAction(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        if (uiEvent != null && SingletonUnity<UIManager>.Instance.GetState(uiEvent.gameObject.name) != null)
        {
            GoNextState(uiEvent.gameObject.name);
        }
    }
}
