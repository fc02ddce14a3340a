/*
 * Root object of the purchase menu. Enter and Resume show it, set the camera view, the top menu
 * and the amount labels, register OnDoAction for button events and play an incoming animation.
 * PreExit and PreSuspend play the outgoing animation, and Exit and Suspend hide the object and
 * unregister. Its state class calls the Pre method, waits animTime and then the final one, so the
 * outgoing animations get that long to run. Each of six buttons starts a purchase by index.
 */
using UnityEngine;
using Dorvotra.UI;

public class UIMoneyMenuObject : UIObject
{
    /// <summary>
    /// One label per slot. InitMoneyNum reads PlayerDataManager.MoneyCoinsItems at the same index,
    /// so that array needs at least as many entries.
    /// </summary>
    public UILabel[] MoneyNumLabel;
    public GameObject BottomContainer;
    public GameObject CenterContainer;

    private bool isNeedPlay = false;

    public VideoAdsMoneyControl videoAdsMoneyControl;

    /// <summary>
    /// Types 0 and 1 are the incoming variants for Enter and Resume, differing only in the center
    /// clip. Types 2 and 3 are the outgoing ones for PreExit and PreSuspend. In and out also switch
    /// the top menu and the fade overlay; any other value plays nothing.
    /// </summary>
    private void PlayAnim(int type)
    {
        switch (type)
        {
            case 0:           
                BottomContainer.animation.Play("UIBottomIn");
                CenterContainer.animation.Play("UICenterIn2");

                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 1:               
                BottomContainer.animation.Play("UIBottomIn");
                CenterContainer.animation.Play("UICenterIn");

                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 2:                
                BottomContainer.animation.Play("UIBottomOut");
                CenterContainer.animation.Play("UICenterOut");

                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
            case 3:              
                BottomContainer.animation.Play("UIBottomOut");
                CenterContainer.animation.Play("UICenterOut2");

                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Acts only when videoAdsMoneyControl is set, and then always selects GOLD.
    /// </summary>
    private void UpdateAdsState()
    {
        if (videoAdsMoneyControl != null)
        {
            videoAdsMoneyControl.SetCurrentType((int)VideoAdsMoneyControl.CurrentState.GOLD); 
        }
    }

    public override void Enter(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(CenterContainer, true);

        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(true);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(false);
        // SetTopMenu reads currStateName, which UIManager has already switched to this state's key
        // before calling Enter.
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(this.OnDoAction);
        InitMoneyNum();
        PlayAnim(0);
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();

        UpdateAdsState();
    }

    /// <summary>
    /// Same setup as Enter except the incoming clip, so coming back from a suspended state looks
    /// different from a fresh entry.
    /// </summary>
    public override void Resume(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(CenterContainer, true);       
        
        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(true);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(false);
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(this.OnDoAction);
        InitMoneyNum();
        PlayAnim(1);
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();

        UpdateAdsState();
    }

    public override void PreExit(UIState state, params object[] objects)
    {
        PlayAnim(2);
    }

    public override void PreSuspend(UIState state, params object[] objects)
    {
        PlayAnim(3);
    }

    /// <summary>
    /// Suspend and Exit do the same cleanup; the blur switched on at entry is switched off here.
    /// </summary>
    public override void Suspend(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, false); 
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(this.OnDoAction);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(false);
    }

    public override void Exit(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(this.OnDoAction);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(false);
    }

    public override void OnDoAction(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        if (uiEvent == null)
        {
            return;
        }

        // Buttons are told apart by the clicked GameObject's name. item1 to item6 map to indices 0
        // to 5, both for Purchase and for PlayerDataManager.IapItem; names not listed are ignored.
        string EventName = uiEvent.gameObject.name;
        switch (EventName)
        {
            case "money_button_item1":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(0);   
                      SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[0]);
                }
                break;
            case "money_button_item2":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(1);  
                     SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[1]);
                }
                break;
            case "money_button_item3":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(2);  
                    SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[2]);
                }
                break;
            case "money_button_item4":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(3);  
                      SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[3]);
                }
                break;
            case "money_button_item5":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(4);  
                    SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[4]);
                }
                break;
            case "money_button_item6":
                {
                    SingletonDontDestoryUnity<GameManger>.Instance.Purchase(5);  

                    SingletonDontDestoryUnity<GameManger>.Instance.TestPurcase(PlayerDataManager.IapItem[5]);
                }
                break;
        }
    }

    private void InitMoneyNum()
    {
        for (int i = 0; i < MoneyNumLabel.Length; i++)
        {
            // N0 gives group separators and no decimals in the current culture, e.g. 12000 shows
            // as 12,000 under en-US.
            MoneyNumLabel[i].text = PlayerDataManager.MoneyCoinsItems[i].ToString("N0");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape steps back only outside the main scene.
            if (!GameManger.isMainScence())
            {
                SingletonUnity<UIManager>.Instance.Back();
            }
        }
    }

}
