using Xunit;

/// <summary>
/// Screen changes through UIManager and its states, from the menu scene's root.
/// </summary>
public class NavigationTests : GameTest
{
    [Fact]
    public void MainMenuToAScreenAndBack()
    {
        StartMenu();
        Assert.Equal("UIMainMenu", Manager.currStateName);

        Run("click UIStore", "wait 1");
        Assert.Equal("UIStore", Manager.currStateName);
        Assert.Null(Find("UIOjectManager/UIMainMenu"));

        Run("key Escape", "wait 1");
        Assert.Equal("UIMainMenu", Manager.currStateName);
        Assert.NotNull(Find("UIOjectManager/UIMainMenu"));
        Assert.Null(Find("UIOjectManager/UIStore"));
    }
}
