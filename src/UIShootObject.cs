/*
 * Drives the in-game shooting HUD, turning button clicks, screen drags and each frame's player and
 * weapon state into calls on Player and PlayerCamera. PreEnter sets the top menu, tweens the main
 * camera toward cameraPath and plays the fade. Enter runs after it: it attaches PlayerCamera,
 * creates the player from objects[0], sets isStart and runs Init. isStart gates Update, which
 * applies the walk flags, bullet text, held fire and camera drags, and enables or hides buttons.
 * Exit resets the camera and destroys the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Dorvotra.UI;

public class UIShootObject : UIObject
{
	#region FiledDeclare
    /// <summary>
    /// Finger that currently turns the camera on Android, or -1 when no drag is tracked.
    /// </summary>
    private int fingerId  = -1;
	private int fingerIdOne = -1;
	private int fingerIdTwo = -1;
	
	//data
	private float leftFlag = 0;
	/// <summary>
	/// Walk toggles holding 0 or 1. In Update, left alone gives speed -1, right alone gives 1, and
	/// both or neither give 0.
	/// </summary>
	private float rightFlag = 0;

	
	//state
	Vector2 preTouch = Vector2.zero;
	/// <summary>
	/// Per-frame drag sent to PlayerCamera.OnTouchInput. It is filled from 2D positions, so z stays
	/// 0.
	/// </summary>
	Vector3 delta;
	
	//Object
	public GameObject ScopeSight;
	public GameObject LeftGoGameObject;
	public GameObject RightGoGameObject;
	public GameObject ShotButtonGameObject;
	public GameObject SightButtonGameObject;
	public GameObject BulletInfoGameObject;
	public GameObject ShotButtonBgGameObject;
	public GameObject UIPauseGameObject;
	public GameObject UILoadGameObject;
	public GameObject UIInfraredGameObject;
	
	
	//component
	private UIButton LeftGoButton;
	private UIButton RightGoButton;
	private UIButton ShotButton;
	private UIButton SightButton;
	public  UIButton GrenadeButton;
	public  UIButton NightVisionButton;
	
	//logic
	private int currentBullet = -1;
	StringBuilder stringBuilder = new StringBuilder(256);
	private Player player;
	
	int goalNum = -1;
	
	public  UILabel UICurrentBulletLabel;
	public  UILabel UILabelshowObjectData;
	public  UISprite InfraredSlider;
	public  UIButton UIReloadButton;
	public  UILabel UIGameProggressTime;
	
	private float flashTime = 0;
	private float currentUpdateTime = 0;

	public UILabel ShowAnimaNameLabel;
	private Animal preAnimal;
	
	//use prop
	private bool useDrink = false;
	private bool useBattery = false;
	private int preDrink = -1;
	private int preBattery = -1;
	private bool batteryState = false;
	
	public CameraPath cameraPath;
	
	public UITweener AlphaTweener;
	
	// start flag
	private bool isStart = false;
	
	// start shot
	private bool isStartShot = false;
	
	private float nextSoundTime;
	private bool isStunGrenadeTips;
	private int helpeState = -1;
	#endregion
	
	#region UIState
	public override void Enter (UIState state, params object[] objects)
	{
		NGUITools.SetActive (gameObject, true);
		
		AlphaTweener.ResetToBeginning();
		
		//regist event
		UIEventHandler.Instance.RegisterAction(OnDoAction);
		
		// Attaches or reuses the PlayerCamera on the main camera before later lines call
		// PlayerCamera.Instance.
		CreatePlayerCamera();
		
		// objects[0] must hold the map prototype path as a string, or the cast throws.
		string mapPrototypePath = (string)objects[0];
		
		GameManger.Instance.CreaterPlayer(mapPrototypePath);
		
		isStart = true;
		
		Init();

		PlayerCamera.Instance.SetCurrentCamerFieldOfView();
		
		// Runs after Init because Init sets thremaluse back to true.
		SetGameHelper();
	}

	/// <summary>
	/// UIShootState calls this one second before Enter. It tweens the main camera over 0.9 seconds
	/// to the pose sampled at 0.5 on cameraPath, the same value CreatePlayerCamera passes to
	/// SetPathPosition.
	/// </summary>
	public override void PreEnter (UIState state, params object[] objects)
	{
		//topMenu
		SetTopMenu(objects);
		
		//camera move
		Hashtable table = new Hashtable();
		GameObject go = Camera.mainCamera.gameObject;
		Vector3 pos = Vector3.zero;
		Quaternion qua = Quaternion.identity;
		cameraPath.InitCurve (true);
		cameraPath.Evaluate(0.5f, ref pos, ref qua);
		table.Add("position", pos);
		table.Add("rotation", qua.eulerAngles);
		table.Add("time", 0.9f);
		iTween.MoveTo(go, table);
		iTween.RotateTo(go, table);
		
		// anim
		BlackAnimFadeInOutControl.Instance.PlayAnim(true);
		
		//disable fetature view
		GameManger.Instance.DisableFeatureView();
	}
	
	private void CreatePlayerCamera()
	{
		GameObject go = Camera.mainCamera.gameObject;
		PlayerCamera lookCmp = go.GetComponent<PlayerCamera>();
		if(lookCmp==null)
		{
			lookCmp = go.AddComponent<PlayerCamera>();
		}
		
		lookCmp.SetDefaultDelta();
		lookCmp.SetPathPosition(0.5f, cameraPath);
		lookCmp.SetCameraState(PlayerCamera.State.Play);
	}

	/// <summary>
	/// isStart is cleared first so Update stops using player. Night vision and the weapon are shut
	/// down while player is still valid, then its GameObject and component are destroyed.
	/// </summary>
	public override void Exit (UIState state, params object[] objects)
	{
		NGUITools.SetActive (gameObject, false);
		
		UIEventHandler.Instance.UnRegisterAction(OnDoAction);
		
		isStart = false;
		
		PlayerCamera.Instance.SetDefaultFov();
		
		PlayerCamera.Instance.SetWeaponCamerFieldOfView();
		
		PlayerCamera.Instance.SetDefaultDelta();
		
		PlayerCamera.Instance.SetCameraState(PlayerCamera.State.NONE);
		
		player.UseNightVision(false);
		
		player.DestroyWeapon();
		GameObject.Destroy(player.gameObject);
		GameObject.Destroy(player);
		
		NGUITools.SetActive(ScopeSight, false);
	}
	
	public override void OnDoAction (UIEventType eventType, UIEvent uiEvent,string eventValue)
	{
		if(uiEvent==null) return;
		switch(uiEvent.gameObject.name)
		{
		case "settting_close":
			break;
		}
	}
	#endregion

	#region Function

	/// <summary>
	/// Resets per-session state, since Enter can run again on Resume. currentBullet -1 makes
	/// ShowBulletInfo write the label on the first frame.
	/// </summary>
	private void Init()
	{
		thremaluse = true;
		
		preTouch = Vector3.zero;
		preAnimal = null;
		currentBullet = -1;
		
		player = GameManger.Instance.Player;
		player.SightObject = ScopeSight;

		// The weapon comes in and the HUD fades in 0.2 seconds later. AlphaTweener was reset in
		// Enter.
		StartCoroutine(WaitShowWeapon(0.2f));
		
		//get component
		ShotButton = ShotButtonGameObject.GetComponent<UIButton>();
		LeftGoButton = LeftGoGameObject.GetComponent<UIButton>();
		RightGoButton = RightGoGameObject.GetComponent<UIButton>();
		SightButton = SightButtonGameObject.GetComponent<UIButton>();
		
		
		PlayerCamera.Instance.Shake = 0f;
	}
	
	IEnumerator WaitShowWeapon(float time)
	{
		yield return new WaitForSeconds(time);
		
		AlphaTweener.PlayForward();
		player.SetWeaponIn();
		
	}
	
	/// <summary>
	/// Uses a stun grenade only if player.isCanUseProp allows it, then sets camera shake to zero.
	/// </summary>
	public void ClickUseDrink()
	{
		if(!player.isCanUseProp())
		{
			return;
		}
		player.UseStunGrenade();
		PlayerCamera.Instance.Shake=0f;
	}
	
	/// <summary>
	/// Decides whether the infrared button may show. SetGameHelper clears it on the lowest
	/// performance level, and Update then never reactivates the button.
	/// </summary>
	private bool thremaluse=true;
	
	/// <summary>
	/// Toggles by the current view mode, not a stored flag. When switching on, it sets the sight's
	/// IsDraing first.
	/// </summary>
	public void InfraredOnClick()
	{
		if(ViewManager.Instance.CurrentViewMode == InfraredManager.ViewMode.Infrared)
		{
			player.UseNightVision(false);
		}
		else
		{
			player.Weapon.Sight.IsDraing = true;
			player.UseNightVision(true);
		}
	}
	
	/// <summary>
	/// Each click flips leftFlag between 0 and 1 and records or clears the touch ID. A click turns
	/// walking on and the next turns it off.
	/// </summary>
	public void ClickLeftGoButton()
	{
		if(leftFlag == 0f)
		{
			leftFlag = 1f;
			fingerIdOne = UICamera.currentTouchID;
		}
		else
		{
			leftFlag = 0f;
			fingerIdOne = -1;
		}
	}
	
	public void ClickRightGoButton()
	{
		if(rightFlag == 0)
		{
			rightFlag = 1f;
			fingerIdTwo = UICamera.currentTouchID;
		}
		else
		{
			rightFlag = 0;
			fingerIdTwo = -1;
		}
	}
	
	public void ClickSightButton()
	{
		GameManger.Instance.Player.SetTouchEvent(Player.TouchEvent.Sight);
	}
	
	public void ClickLoadButton()
	{
		GameManger.Instance.Player.SetTouchEvent(Player.TouchEvent.Load);
	} 
	
	/// <summary>
	/// Toggles held fire. The first click shoots once and sets isStartShot, and UpdateShotButton
	/// then shoots every frame with Normal-motion weapons until the next click clears it.
	/// </summary>
	public void ClickShotButton()
	{
		if(!isStartShot)
		{
			isStartShot = true;
			GameManger.Instance.Player.SetTouchEvent(Player.TouchEvent.Shoot);
		}
		else
		{
			isStartShot = false;
		}
	}
	
	/// <summary>
	/// Splits seconds in place by repeated subtraction. For 135 it returns 2 and leaves 15; a
	/// negative value returns 0 and is left unchanged.
	/// </summary>
	private int SecondToMinute(ref int seconds)
	{
		int minutes = 0;
		
		while(seconds >= 60)
		{
			minutes++;
			seconds -= 60;
		}
		
		return minutes;
	}
	
	private void UpdateGameProgress()
	{
	}
	
	private void UpdateShotButton()
	{
		if(isStartShot && player.Weapon.CurrentWeaponData.weaponAction == WeaponData.TypeMotion.Normal)
		{
			GameManger.Instance.Player.SetTouchEvent(Player.TouchEvent.Shoot);
		}
	}
	
	/// <summary>
	/// Rewrites the label only when the count changes, as count/max, for example "3/5".
	/// </summary>
	private void ShowBulletInfo()
	{
		if(currentBullet != player.Weapon.BulletCount)
		{
			currentBullet = player.Weapon.BulletCount;
			UICurrentBulletLabel.text = player.Weapon.BulletCount.ToString() + "/" + player.Weapon.MaxBullet.ToString();
		}
	}
	
	public void ClickPauseButton()
	{
		BackState();
	}
	
	private void Start()
	{
	}
	
	/// <summary>
	/// Level0 or below hides the infrared button for the session.
	/// </summary>
	private void SetGameHelper()
	{
		if(Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() <= PerformanceManager.PerformanceLevel.level0)
		{
			thremaluse=false;
			NGUITools.SetActive(UIInfraredGameObject,false);
		}
	}
	
	/// <summary>
	/// Turns drags into camera input. On Android it tracks the first touch that begins and is not
	/// claimed by UICamera.UseTouch, sending its movement until it ends or is cancelled. Other
	/// platforms drag with the left mouse button, and the A key toggles fire.
	/// </summary>
	private void SetTouchEvent()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			//screen touch 
			if(Input.touchCount > 0)
			{
				bool state = false;
				Touch[] touch = Input.touches;
				
				for(int i=0 ; i<Input.touchCount ; ++i)
				{
					if(UICamera.UseTouch(touch[i].fingerId))
					{
						continue;
					}
					
					// A new finger only records its position; movement starts on the next frame.
					if(fingerId == -1 && touch[i].phase == TouchPhase.Began)
					{
						state = true;
						fingerId = touch[i].fingerId;
						preTouch = touch[i].position;
						continue;
					}
					
					if(fingerId != touch[i].fingerId)
					{
						continue;
					}
					
					state = true;
					
					delta = touch[i].position - preTouch;
					preTouch = touch[i].position;
					
					// Discards jumps larger than 9000 pixels per second while the game runs above
					// half speed. At 60 fps that is 150 pixels per frame.
					if(Time.timeScale > 0.5f && delta.magnitude > 9000.0f * Time.deltaTime)
					{
					    delta = Vector2.zero;
					}

					PlayerCamera.Instance.OnTouchInput(delta);
					
					if(touch[i].phase == TouchPhase.Ended || touch[i].phase == TouchPhase.Canceled)
					{
						fingerId = -1;
						preTouch = Vector2.zero;
					}
				}
				
				// state stays false when the tracked finger is missing or claimed by the UI, so
				// tracking resets.
				if(!state)
				{
					fingerId = -1;
					preTouch = Vector2.zero;
				}
			}
			else
			{
				fingerId = -1;
				preTouch = Vector2.zero;
			}
		} 
		else
		{
			if(Input.GetMouseButton(0))
			{
				// Only pointer positions above the bottom fifth of the screen turn the camera.
				if(Input.mousePosition.y > Screen.height * 0.2f)
				{
					// Vector2.zero means no drag is in progress, so the first frame only records
					// the position.
					if(preTouch == Vector2.zero)
					{
						preTouch = Input.mousePosition;
					}
					else
					{
						delta = (Vector2)Input.mousePosition - preTouch;
						preTouch = Input.mousePosition;
						PlayerCamera.Instance.OnTouchInput(delta);
					}
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				preTouch = Vector2.zero;
			}

			if(Input.GetKeyDown(KeyCode.A))
			{
				ClickShotButton();
			}
		}
	}
	
	void Update ()
	{
		if(!isStart)
		{
			return;
		}
		
		if(PlayerCamera.Exists == true)
		{
			// Speed returns to 0 each frame and is set again only while exactly one walk flag is
			// on.
			player.MoveSpeed = 0;
			if(leftFlag == 1f && rightFlag == 1f)
			{
				player.MoveSpeed = 0;
			}
			else if(leftFlag == 0f && rightFlag == 1f)
			{
				player.MoveSpeed = 1;
				player.SetTouchEvent(Player.TouchEvent.WalkOne);
			}
			else if(leftFlag == 1f && rightFlag == 0f)
			{
				player.MoveSpeed = -1;
				player.SetTouchEvent(Player.TouchEvent.WalkTwo);
			}
		}
		
		// bullet
		ShowBulletInfo();
		
		UpdateShotButton();
		
		// touch scrren
		SetTouchEvent();
		
		// While scoped or in motion mode, both walk buttons hide and both flags clear. The
		// infrared button hides while scoped and shows again once the scope is off.
		if(player.Weapon.IsScopeEnable || player.IsMotionMode)
        {       
            if(LeftGoGameObject.active)
			{
				LeftGoGameObject.active = false;
			}
			if(RightGoGameObject.active)
			{
				RightGoGameObject.active = false;
			}
			rightFlag=0;
			leftFlag=0;

			
			if(player.Weapon.IsScopeEnable && thremaluse)
			{
				if(UIInfraredGameObject.active)
				{
					NGUITools.SetActive(UIInfraredGameObject,false);
				}
			}
			else if(!player.Weapon.IsScopeEnable && thremaluse && !UIInfraredGameObject.active)
			{
				NGUITools.SetActive(UIInfraredGameObject,true);
			}
        }
        else
        {
			if(!player.Weapon.IsScopeEnable && thremaluse && !UIInfraredGameObject.active)
			{
				NGUITools.SetActive(UIInfraredGameObject,true);
			}
			
			// Otherwise each walk button follows CanMoveLeft or CanMoveRight, and a blocked side
			// also clears its flag.
			if(player.CanMoveLeft)
			{
				if(!LeftGoGameObject.active)
				{
					LeftGoGameObject.active = true;
				}
			}
			else
			{
				if(LeftGoGameObject.active)
				{
					LeftGoGameObject.active = false;
				}
				
				leftFlag = 0;
			}
			
			if(player.CanMoveRight)
			{
				if(!RightGoGameObject.active)
				{
					RightGoGameObject.active = true;
				}
			}
			else
			{
				if(RightGoGameObject.active)
				{
					RightGoGameObject.active = false;
				}
				
				rightFlag = 0;
			}
        }

		// Busy weapon states, the raw state value 10, walking outside motion mode, a sight turn or
		// a camera that forbids movement all disable the HUD controls and hide the reticle.
		if(player.Weapon.CurrentFSMState == Weapon.RELOAD 
			|| player.Weapon.CurrentFSMState == Weapon.RECHAMBER
			|| player.Weapon.CurrentFSMState == Weapon.SCOPE_IN
			|| player.Weapon.CurrentFSMState == Weapon.SCOPE_OUT
			|| player.Weapon.CurrentFSMState == 10
			|| player.Weapon.CurrentFSMState == Weapon.DRAW
			|| (player.Weapon.CurrentFSMState == Weapon.WALK && !player.IsMotionMode)
			|| player.PlayerSightTurn 
			|| !PlayerCamera.Instance.AllowMove)
		{
			// While reloading, the shot button is disabled only for external magazines. Otherwise
			// it keeps its current enabled state.
			if(player.Weapon.CurrentFSMState == Weapon.RELOAD)
			{
				if(player.Weapon.CurrentMagazineType == WeaponData.MagazineType.External)
				{
					if(ShotButton.isEnabled)
					{
						ShotButton.isEnabled = false;
					}
				}
			}
			else
			{
				if(ShotButton.isEnabled)
				{
					ShotButton.isEnabled = false;
				}
			}
			
			if(SightButton.isEnabled)
			{
				SightButton.isEnabled = false;
			}
			if(UIReloadButton.isEnabled)
			{
				UIReloadButton.isEnabled = false;
			}
			
			player.Weapon.CurrentSightReticle.SetVisual(false);
		}
		else
		{
			// The isEnabled checks write each button only when its state actually changes.
			if(!ShotButton.isEnabled)
			{
				ShotButton.isEnabled = true;
			}
			if(!SightButton.isEnabled)
			{
				SightButton.isEnabled = true;
			}
			if(!UIReloadButton.isEnabled)
			{
				UIReloadButton.isEnabled = true;
			}
			player.Weapon.CurrentSightReticle.SetVisual(true);
		}
		
	}
	#endregion
}
