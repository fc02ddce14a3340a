/*
 * Pause screen object. Enter freezes play by setting Time.timeScale almost to zero, fills the
 * mission and energy labels and registers the button handler. Its three buttons exit to the menu,
 * resume, or retry the level. The exit, resume and successful retry paths set timeScale back to 1
 * before moving on. A retry without enough energy opens a dialog instead.
 */
using UnityEngine;
using Dorvotra.UI;

public class UIPauseObject : UIObject
{
    public UILabel ShowMissionInfoLabel;
    public UILabel ShowMissionHaveDoneLabel;
    private int count = 0;

    public GameObject UIEnergyCostObject;
    public UILabel EnergyLabel;

    public override void Enter(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, true);
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(this.OnDoAction);
        ShowInfo();
        Time.timeScale = 0.0000001f;//屏蔽掉豺狼动画播放时间线混乱
        count = Time.frameCount;

        InitEnergy();

        SingletonDontDestoryUnity<GameManger>.Instance.showFeatureView(0);

        // The fade plays only when the pause was not opened from GameInState.
        if (state is GameInState)
        {
        }
        else
        {
            SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
        }
    }

    private void InitEnergy()
    {
        LevelManager LM = SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager;

        // A cost of 5 shows as -5; a cost of zero or less hides UIEnergyCostObject.
        if (LM.CurrentLevelData.energyCost > 0)
        {
            EnergyLabel.text = "-" + LM.CurrentLevelData.energyCost;
        }
        else
        {
            NGUITools.SetActive(UIEnergyCostObject, false);
        }
    }

    public override void Exit(UIState state, params object[] objects)
    {
        NGUITools.SetActive(this.gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(this.OnDoAction);
    }

    public override void OnDoAction(UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        if (uiEvent == null)
        {
            return;
        }

        // Buttons are matched by the clicked GameObject's name; other names do nothing.
        string EventName = uiEvent.gameObject.name;
        switch (EventName)
        {
            case "ExitButton_bk":
                GameInPauseExit();
                break;
            case "ResumeButton_bk":
                ClickContineButton();
                break;
            case "RetryButton_bk":
                ClicRetry();
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape resumes, the same as the resume button.
            ClickContineButton();
            return;
        }
    }

    /// <summary>
    /// 处理返回至Menu
    /// </summary>
    public void GameInPauseExit()
    {
        PlayerDataManager.gameAllTimes++;
        // timeScale returns to 1 before ExitGamein, so what follows does not start frozen.
        Time.timeScale = 1;
        SingletonDontDestoryUnity<GameManger>.Instance.ExitGamein();

        LevelManager LM = SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager;
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryLevelTitle, "level_pause_exit", LM.CurrentLevelData.LevelName);
    }

    /// <summary>
    /// 处理 重新开始 时的情况
    /// </summary>
    public void ClicRetry()
    {
        // UsePlayerEnergy is called with true first and, only if that returns true, again with
        // false for the same cost. On a false result, HuntingPassDialog opens with ClickOk as its
        // Yes action, and ClickOk runs this whole method again.
        LevelManager LM = SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager;

        //观察消耗一次体力 玩通关卡后再奖励 不应该在这里加给玩家
        if (PlayerDataManager.UsePlayerEnergy(LM.CurrentLevelData.energyCost, true))
        {
            PlayerDataManager.gameAllTimes++;
            PlayerDataManager.UsePlayerEnergy(LM.CurrentLevelData.energyCost, false);
            SingletonDontDestoryUnity<GameManger>.Instance.SetGameStateNone();
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
            RetryGame();
        }
        else
        {
            SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
            SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("HuntingPassDialog", ClickOk, null);
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryEnergyEvents, GameManger.FlurryEnergyEmptyTips, PlayerDataManager.GetPlayerLevel().ToString());
       
        }
    }

    private void ClickOk(object type)
    {
        ClicRetry();
    }

    public void RetryGame()
    {
        Time.timeScale = 1;
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        SingletonDontDestoryUnity<GameManger>.Instance.UnloadResources();


        LevelManager LM = SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager;
        // The level's scene name is stored on GameManger before the empty scene loads, so it is
        // still known after Application.LoadLevel leaves this scene.
        SingletonDontDestoryUnity<GameManger>.Instance.NextScenceName = LM.CurrentLevelData.ScenceName;
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryLevelTitle, "level_pause_retry", LM.CurrentLevelData.LevelName);
        PlayerDataManager.SetDoubleCashState(false);
        Application.LoadLevel(GameManger.EmptyScenceName);
        
    }

    public void ClickContineButton()
    {
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
        // timeScale is restored before BackState, so the state resumed behind the pause runs at
        // normal speed from its first frame.
        Time.timeScale = 1;
        BackState();      
    }

    private void ShowInfo()
    {
        LevelManager LM = SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager;

        ShowMissionInfoLabel.text = StringUtil.GetPlayingObjectInfoStr(LM);
        ShowMissionHaveDoneLabel.text = StringUtil.GetHaveDoneObjectInfo(LM);

        // Also hides the player's current sight reticle.
        SingletonDontDestoryUnity<GameManger>.Instance.Player.Weapon.CurrentSightReticle.SetVisual(false);
    }
}
