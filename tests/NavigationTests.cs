/*
 * Drives UIManager through scripted clicks and keys and through direct GoNext and OpenDialog
 * calls. Each test then checks currStateName, dialogs and which screen objects exist under
 * UIOjectManager. The waits let enter and exit transitions finish before anything is checked.
 */
using Xunit;

/// <summary>
/// Screen changes through UIManager and its states, dialogs on top of them and the screens'
/// object cache, from the menu scene's root.
/// </summary>
public class NavigationTests : GameTest
{
    [Fact]
    public void MainMenuToAScreenAndBack()
    {
        StartMenu();
        Assert.Equal("UIMainMenu", Manager.currStateName);

        Run("click UIStore", "wait 1");
        Assert.Equal("UIStoreIndexMenu", Manager.currStateName);
        // Leaving a screen removes its object, and going back to the main menu creates it again.
        Assert.Null(Find("UIOjectManager/UIMainMenu"));

        Run("click Shotgun", "wait 1");
        Assert.Equal("UIStore", Manager.currStateName);
        Assert.Equal("Pump 12", Text("info/weapon_name"));

        Run("key Escape", "wait 1");
        Assert.Equal("UIStoreIndexMenu", Manager.currStateName);
        Assert.Null(Find("UIOjectManager/UIStore"));

        Run("key Escape", "wait 1");
        Assert.Equal("UIMainMenu", Manager.currStateName);
        Assert.NotNull(Find("UIOjectManager/UIMainMenu"));
        Assert.Null(Find("UIOjectManager/UIStoreIndexMenu"));
    }

    [Theory]
    [InlineData(false, "UIMainMenu")]
    [InlineData(true, "UIGoldMenu")]
    public void SequentialGoNextEntersAfterTheOldStateExitsParallelAtOnce(bool isParallel, string stateDuringExit)
    {
        StartMenu();
        Manager.GoNext("UIGoldMenu", isParallel);
        // At 0.2 s a sequential change is still exiting the main menu, so the gold menu is neither
        // current nor built yet. A parallel change has already entered it.
        Run("wait 0.2");
        Assert.Equal(stateDuringExit, Manager.currStateName);
        Assert.Equal(isParallel, Find("UIOjectManager/UIGoldMenu") != null);

        Run("wait 1");
        Assert.Equal("UIGoldMenu", Manager.currStateName);
        Assert.NotNull(Find("UIOjectManager/UIGoldMenu"));
    }

    [Fact]
    public void RequestWhileTheCurrentStateIsBusyIsDropped()
    {
        StartMenu();
        Manager.GoNext("UIStore");
        // This request is issued at once, while the store is still entering, so it is ignored.
        Manager.GoNext("UIGoldMenu");
        Run("wait 1");
        Assert.Equal("UIStore", Manager.currStateName);
        Assert.Null(Find("UIOjectManager/UIGoldMenu"));
    }

    [Theory]
    [InlineData("UICloseDialog", false)]
    [InlineData("HuntingPassDialog", true)]
    public void BackClosesOnlyASuggestDialogAndStaysOnTheScreen(string dialog, bool staysOpen)
    {
        StartMenu();
        Run("click UIStore", "click Rifle", "wait 1");
        Manager.OpenDialog(dialog);
        Run("key Escape", "wait 1");
        // Escape closes UICloseDialog but leaves HuntingPassDialog open. In both cases the store
        // stays the current screen.
        Assert.Equal(staysOpen, Manager.IsHaveDialog());
        Assert.Equal(staysOpen, Find("UIOjectManager/" + dialog) != null);
        Assert.Equal("UIStore", Manager.currStateName);
    }

    [Fact]
    public void SecondOpenDialogOfTheSameNameKeepsTheFirst()
    {
        StartMenu();
        string answers = "";
        Manager.OpenDialog("HuntingPassDialog", o => answers += "first", null, "first");
        // A second call with the same dialog name is ignored, so the label and the yes callback
        // remain those of the first call.
        Manager.OpenDialog("HuntingPassDialog", o => answers += "second", null, "second");
        Assert.Equal("first", Text("HuntingPassDialog/label"));

        Run("click yes");
        Assert.Equal("first", answers);
        Assert.False(Manager.IsHaveDialog());
        Assert.Null(Find("UIOjectManager/HuntingPassDialog"));
    }

    [Fact]
    public void BackStateKeepsTheLeftStatesPreState()
    {
        StartMenu();
        Run("click UIStore", "click Rifle", "wait 1");
        Manager.GoNext("UIGoldMenu");
        Run("wait 1", "key Escape", "wait 1");
        Assert.Equal("UIStore", Manager.currStateName);
        // Returning from the gold menu leaves its PreState pointing at the store, and the store's
        // own back route still leads to the store index.
        Assert.Same(Manager.GetState("UIStore"), Manager.GetState("UIGoldMenu").PreState);

        Run("key Escape", "wait 1");
        Assert.Equal("UIStoreIndexMenu", Manager.currStateName);
    }

    [Fact]
    public void FindComponentHandsBackTheSameObject()
    {
        StartMenu();
        UIOjectManager objects = SingletonUnity<UIOjectManager>.Instance;
        UIObject first = objects.FindComponent<UIObject>("UISetting");
        Assert.Same(first, objects.FindComponent<UIObject>("UISetting"));
        Assert.Equal("UISetting", first.gameObject.name);
    }
}
