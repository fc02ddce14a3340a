/*
 * Keeps the top bar in step with the player and handles its back button. Awake registers
 * OnDoAction with the UIEventHandler singleton and OnDestroy removes it. Update copies both
 * currency counts into the labels every frame, and a back-button event calls UIManager.Back.
 */
using UnityEngine;
using Dorvotra.UI;

/// <summary>
/// The bar above every screen: the screen's name, the player's cash and gold, and the back button,
/// which goes Back unless SetBackEnable(false) or SetEnableEvent(false) holds it.
/// </summary>
public class UITopMenuObject : SingletonUnity<UITopMenuObject>
{
    public UILabel TitleLabel;
    public UILabel CoinsLabel;
    public UILabel GoldLabel;

    private bool backEnable = true;
    private bool eventEnable = true;

    protected override void Awake()
    {
        base.Awake();
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);
    }

    protected override void OnDestroy()
    {
        // Unregistering only while the handler still exists keeps teardown from reaching for one
        // that is already gone.
        if (SingletonUnity<UIEventHandler>.Exists)
        {
            SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
        }
        base.OnDestroy();
    }

    public void Enter(string stateName, params object[] objects)
    {
        NGUITools.SetActive(gameObject, true);
        TitleLabel.text = stateName;
    }

    public void PlayAnim(bool isIn)
    {
        animation.Play(isIn ? "UITopIn" : "UITopOut");
    }

    public void SetBackEnable(bool isEnable)
    {
        backEnable = isEnable;
    }

    public void SetEnableEvent(bool isEnable)
    {
        eventEnable = isEnable;
    }

    void Update()
    {
        CoinsLabel.text = PlayerDataManager.GetCoinsOne().ToString();
        GoldLabel.text = PlayerDataManager.GetCoinsTwo().ToString();
    }

    void OnDoAction(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        // The back button is recognised by its object name. Both flags must be true, so
        // SetBackEnable(false) or SetEnableEvent(false) alone is enough to block Back.
        if (uiEvent != null && uiEvent.gameObject.name == "ui_top_menu_back_button_bk" && backEnable && eventEnable)
        {
            SingletonUnity<UIManager>.Instance.Back();
        }
    }
}
