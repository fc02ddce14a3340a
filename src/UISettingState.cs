/*
 * Connects the UI state machine to the settings panel. Each lifecycle call looks up the UIObject
 * named "UISetting" and forwards to it. Resume reuses Enter and Suspend reuses Exit, so a covered
 * panel is hidden and unregistered until it returns.
 */
using UnityEngine;
using Dorvotra.UI;

public class UISettingState : UINormalState {
	/// <summary>
	/// The lookup runs again on every call, so an object with this name must exist whenever the
	/// state changes.
	/// </summary>
	private string rootObjectName = "UISetting";
	
	public override string Key ()
	{
		return "UISetting";
	}
	
	public override void Enter (UIState state, params object[] objects)
	{
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
	}
	
	public override void Exit (UIState state, params object[] objects)
	{
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
	}
	
	public override void Resume (UIState state, params object[] objects)
	{
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
	}
	
	public override void Suspend (UIState state, params object[] objects)
	{
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
	}
}
