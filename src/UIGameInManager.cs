using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level scene's UI manager: creates the player with the current weapon and shows the level's
/// HUD; the pause screen opens from the HUD and handles Escape itself.
/// </summary>
public class UIGameInManager : Dorvotra.UI.UIManager
{
    public override void Init()
    {
        uiStateDict = new Dictionary<string, Dorvotra.UI.UIState>();
        uiStateDict.Add("GameIn", new GameInState());
        uiStateDict.Add("UIPause", new UIPausestate());
    }

    protected override void Awake()
    {
        base.Awake();
        GameManger gameManger = SingletonDontDestoryUnity<GameManger>.Instance;
        gameManger.MyLevelManager = new LevelManager();
        gameManger.MyLevelManager.CurrentLevelData = DataManager.GetLevelDataList().Find(l => l.ScenceName == Application.loadedLevelName);
        gameManger.CreaterPlayer(PlayerDataManager.GetCurrentUseWeapon());
        gameManger.Player.SetWeaponIn();
        gameManger.gameState = GameManger.GameState.Playing;
        gameManger.HideFakeLoading();
        GoNext("GameIn");
    }

    /// <summary>
    /// On the pause screen Back resumes as its Resume button does, with time running again; that
    /// button sets time running before it goes Back itself.
    /// </summary>
    public override void Back(params object[] objects)
    {
        if (currentState is UIPausestate && Time.timeScale < 1)
        {
            SingletonUnity<UIOjectManager>.Instance.FindComponent<UIPauseObject>("UIPause").ClickContineButton();
            return;
        }
        base.Back(objects);
    }

    /// <summary>
    /// Escape is left to the pause screen, which resumes with time running again.
    /// </summary>
    public override void Update()
    {
    }
}
