/*
 * Shows a settings panel with four on/off toggles: music, sound and two notification flags. Each
 * is stored through PlayerDataManager and shown by a sprite and label pair. Enter activates the
 * panel, starts the blurred camera view, registers OnDoAction with UIEventHandler, redraws every
 * toggle and plays the fade. Exit hides the panel and unregisters the handler, so the two calls
 * must stay paired. A click flips one stored flag and then redraws all four toggles from storage.
 */
using UnityEngine;
using Dorvotra.UI;

public class UISettingObject : UIObject {

    public UISprite MusicSprite;
    public UILabel MusicLabel;

    public UISprite SoundSprite;
    public UILabel SoundLabel;

    public UISprite NotificationSprite;
    public UILabel NotificationLabel;

    public UISprite NotificationSprite2;
    public UILabel NotificationLabel2;

	#region UIState
	public override void Enter (UIState state, params object[] objects)
	{
		NGUITools.SetActive(gameObject, true);
		
		ShowCameraControl.Instance.StartLookScence();
		ShowCameraControl.Instance.BlurLookScene(true);
		
		SetTopMenu(objects);
		
		//regist event
		UIEventHandler.Instance.RegisterAction(OnDoAction);
		
		//update
		UpdateState();
		
		// anim
		BlackAnimFadeInOutControl.Instance.PlayAnim(true);
	}

	public override void Exit (UIState state, params object[] objects)
	{
		NGUITools.SetActive(gameObject, false);

		//unregist event
		UIEventHandler.Instance.UnRegisterAction(OnDoAction);
	}
	
	/// <summary>
	/// Dispatches on the clicked GameObject's name, so renaming a button in the scene stops its
	/// case from matching. A null event or an unlisted name does nothing.
	/// </summary>
	public override void OnDoAction (UIEventType eventType, UIEvent uiEvent, string eventValue)
	{
		if(uiEvent==null) return;
		switch(uiEvent.gameObject.name)
		{
		case "settting_close":
			BackState();
			break;
		case "music_button":
			ClickMusic();
			break;
		case "sound_button":
			ClickSound();
			break;
		case "pass_button":
			ClickNotify();
			break;
		case "upgrade_button":
			ClickNotify2();
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Reads every flag back from PlayerDataManager instead of caching it, so the view matches what
	/// was saved. On shows the BT_ON sprite with a blue label, and off shows BT_OFF with a white
	/// label.
	/// </summary>
	private void UpdateState()
	{
		if(PlayerDataManager.ReadMusic())
		{
			MusicSprite.spriteName = "BT_ON";
			MusicLabel.text = "ON";
			MusicLabel.color = new Color(0f, 0.33f, 1f);
		}
		else
		{
			MusicSprite.spriteName = "BT_OFF";
			MusicLabel.text = "OFF";
			MusicLabel.color = Color.white;
		}
		
		if(PlayerDataManager.ReadSound())
		{
			SoundSprite.spriteName = "BT_ON";
			SoundLabel.text = "ON";
			SoundLabel.color = new Color(0f, 0.33f, 1f);
		}
		else
		{
			SoundSprite.spriteName = "BT_OFF";
			SoundLabel.text = "OFF";
			SoundLabel.color = Color.white;
		}
		
		if(PlayerDataManager.ReadNotification(0))
		{
			NotificationSprite.spriteName = "BT_ON";
			NotificationLabel.text = "ON";
			NotificationLabel.color = new Color(0f, 0.33f, 1f);
		}
		else
		{
			NotificationSprite.spriteName = "BT_OFF";
			NotificationLabel.text = "OFF";
			NotificationLabel.color = Color.white;
		}
		
		if(PlayerDataManager.ReadNotification(1))
		{
			NotificationSprite2.spriteName = "BT_ON";
			NotificationLabel2.text = "ON";
			NotificationLabel2.color = new Color(0f, 0.33f, 1f);
		}
		else
		{
			NotificationSprite2.spriteName = "BT_OFF";
			NotificationLabel2.text = "OFF";
			NotificationLabel2.color = Color.white;
		}
	}
	
	/// <summary>
	/// Saves the inverted flag, then reads it back to choose stop or play. For example, a stored
	/// true becomes false, and the second read then stops MenuMusic.
	/// </summary>
	public void ClickMusic()
	{
		PlayerDataManager.SaveMusic(!PlayerDataManager.ReadMusic());
		UpdateState();
		
		if(!PlayerDataManager.ReadMusic())
		{
			AudioManager.Instance.Stop(AudioManager.MenuMusic);	
		}
		else
		{
			AudioManager.Instance.PlayMusic(AudioManager.MenuMusic);
		}
	}
	
	/// <summary>
	/// Changes only the stored flag and the view. No audio call is made here.
	/// </summary>
	public void ClickSound()
	{
		PlayerDataManager.SaveSound(!PlayerDataManager.ReadSound());
		UpdateState();
	}
	
	public void ClickNotify()
	{
		PlayerDataManager.SaveNotification(0, !PlayerDataManager.ReadNotification(0));
		UpdateState();
	}
	
	public void ClickNotify2()
	{
		PlayerDataManager.SaveNotification(1, !PlayerDataManager.ReadNotification(1));
		UpdateState();
	}
	
}
