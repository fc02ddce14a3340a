/*
 * Keeps one multicast delegate: RegisterAction adds a handler, UnRegisterAction removes one, and
 * Send calls every handler in the order added. A handler added twice runs twice and needs two
 * removals.
 */
using System;
using Dorvotra.UI;

/// <summary>
/// Hands each UIEvent to the screens that registered their OnDoAction.
/// </summary>
public class UIEventHandler : SingletonUnity<UIEventHandler>
{
    private Action<UIEventType, UIEvent, string> actions;

    public void RegisterAction(Action<UIEventType, UIEvent, string> action)
    {
        actions += action;
    }

    public void UnRegisterAction(Action<UIEventType, UIEvent, string> action)
    {
        actions -= action;
    }

    public void Send(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        // With no handler left the delegate is null, so Send does nothing.
        if (actions != null)
        {
            actions(eventType, uiEvent, eventValue);
        }
    }
}
