/*
 * Opens the settings screen from the main menu and flips its switches by clicking. The checks read
 * both the labels and the values PlayerDataManager saved. Music is also checked on AudioManager,
 * whose currentMusic becomes null once music is off.
 */
using Xunit;

/// <summary>
/// The settings screen from the main menu: its four saved switches and the menu music.
/// </summary>
public class SettingTests : GameTest
{
    [Fact]
    public void FlippingMusicAndANotificationSavesThemAndStopsTheMenuMusic()
    {
        StartMenu();
        AudioManager audio = SingletonDontDestoryUnity<AudioManager>.Instance;
        Assert.Equal("MenuMusic", audio.currentMusic);

        Run("click UISetting", "wait 1");
        Assert.Equal("ON", Text("UISetting/music_button/label"));

        Run("click music_button", "click pass_button");
        Assert.Equal("OFF", Text("UISetting/music_button/label"));
        Assert.Equal("BT_OFF", Find("UISetting/music_button/sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("OFF", Text("UISetting/pass_button/label"));
        Assert.Equal("ON", Text("UISetting/upgrade_button/label"));
        Assert.False(PlayerDataManager.ReadMusic());
        // Notification 0 belongs to pass_button and notification 1 to upgrade_button, as shown by
        // which label turned OFF.
        Assert.False(PlayerDataManager.ReadNotification(0));
        Assert.True(PlayerDataManager.ReadNotification(1));
        Assert.Null(audio.currentMusic);

        Run("click settting_close", "wait 1");
        Assert.Equal("UIMainMenu", Manager.currStateName);
    }

    [Fact]
    public void LeavingAndComingBackLeavesOneClickHandler()
    {
        StartMenu();
        // Opening the screen a second time must not register a second handler. With two handlers,
        // one click would flip sound twice and leave it ON.
        Run("click UISetting", "wait 1", "click settting_close", "wait 1", "click UISetting", "wait 1");
        Run("click sound_button");
        Assert.False(PlayerDataManager.ReadSound());
        Assert.Equal("OFF", Text("UISetting/sound_button/label"));
    }
}
