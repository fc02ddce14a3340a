/*
 * Connects the coroutine-driven UI state machine to the shooting HUD found under "UIShootObject".
 * Enter calls PreEnter, waits one second, which covers the 0.9-second camera tween, and then calls
 * Enter. Exit, Resume and Suspend wait one frame before forwarding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Dorvotra.UI;

public class UIShootState : UICoroutineState 
{
	private string rootObjectName = "UIShootObject";
	
	public override string Key ()
	{
		return "UIShootObject";
	}
	
	public override IEnumerator Enter (UIState state, params object[] objects)
	{
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).PreEnter(state, objects);
		yield return new WaitForSeconds(1f);
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
	}
	
	public override IEnumerator Exit (UIState state, params object[] objects)
	{
		yield return null;
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
	}
	
	public override IEnumerator Resume (UIState state, params object[] objects)
	{
		yield return null;
		// Resume runs the full Enter again. Because Suspend's Exit destroyed the player, objects
		// must again carry the map path so a new player is created.
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Enter(state, objects);
	}
	
	public override IEnumerator Suspend (UIState state, params object[] objects)
	{
		yield return null;
		UIOjectManager.Instance.FindComponent<UIObject>(rootObjectName).Exit(state, objects);
	}
}
