using System.Linq;
using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// The screens that have no class of their own: shows and hides its object, sets the top menu,
/// shows what it was opened with, and a click on a button whose value (else name) is a state key goes
/// to that state, handing on the whole numbers that follow the key in the value.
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
        string[] words = eventValue.Split(' ');
        if (uiEvent != null && SingletonUnity<UIManager>.Instance.GetState(words[0]) != null)
        {
            GoNextState(words[0], words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        }
    }
}
