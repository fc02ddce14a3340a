/*
 * Enter opens the shooting screen from the rifle store on the store item with the given index. It
 * returns the player that GameManger holds so tests can read its weapon. The tests act through
 * scripted clicks, drags and waits. Their checks read the ammo label as loaded/capacity, the
 * weapon's FSM state, PlayerCamera's path position and whether player objects are left in
 * PlayerLoop.Objects.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The test range: the shooting screen opened from the weapon store, its player, weapon and camera.
/// </summary>
public class ShootTests : GameTest
{
    private static Player Enter(int item)
    {
        StartMenu();
        // The 1.5 s wait lets the screen and its player finish entering before the first check.
        Run("click UIStore", "click Rifle", "wait 1", "click WeaponStoreItem" + item, "click weapon_store_shoot_button_bk", "wait 1.5");
        return SingletonDontDestoryUnity<GameManger>.Instance.Player;
    }

    [Fact]
    public void FiresUntilEmptyReloadsToFullAndLeavesWithThePlayerGone()
    {
        Player player = Enter(0);
        Weapon weapon = player.Weapon;
        Assert.Equal("UIShootObject", Manager.currStateName);
        Assert.Equal("5/5", Text("UIShootObject/bullet"));

        // Six rounds of fire, more than the five loaded, show that extra shots leave the count at
        // 0.
        for (int i = 0; i < 6; i++)
        {
            Run("click shoot_fire_button", "click shoot_fire_button", "wait 0.8");
        }
        Assert.Equal("0/5", Text("UIShootObject/bullet"));

        Run("click shoot_reload_button", "wait 2.5");
        Assert.Equal("5/5", Text("UIShootObject/bullet"));

        Run("click shoot_pause_button", "wait 1");
        Assert.Equal("UIStore", Manager.currStateName);
        Assert.Null(Find("UIOjectManager/UIShootObject"));
        // Leaving the screen removes the player and its weapon as well as the screen.
        Assert.DoesNotContain(player.gameObject, PlayerLoop.Objects);
        Assert.DoesNotContain(weapon.gameObject, PlayerLoop.Objects);
    }

    [Fact]
    public void EachEntryDrawsTheAmmoOfTheWeaponInHand()
    {
        Enter(0);
        Run("click shoot_fire_button", "click shoot_fire_button", "wait 0.8");
        Assert.Equal("4/5", Text("UIShootObject/bullet"));

        Run("click shoot_pause_button", "wait 1", "click WeaponStoreItem1", "click weapon_store_shoot_button_bk", "wait 1.5");
        // Item 1 enters with a full four-round magazine, so the ammo follows the weapon in hand
        // rather than the one used before.
        Assert.Equal("4/4", Text("UIShootObject/bullet"));
    }

    [Theory]
    [InlineData(0, false, Weapon.RELOAD, "4/5")]
    [InlineData(1, true, Weapon.FIRE, "2/4")]
    public void ShotButtonWhileReloadingDependsOnTheMagazine(int item, bool enabled, int stateAfterShot, string bullets)
    {
        Weapon weapon = Enter(item).Weapon;
        // One shot followed by a reload puts the weapon in RELOAD with one round spent.
        Run("click shoot_fire_button", "click shoot_fire_button", "wait 0.8", "click shoot_reload_button");
        Assert.Equal(Weapon.RELOAD, weapon.CurrentFSMState);
        Assert.Equal(enabled, Find("shoot_fire_button").GetComponent<UIButton>().isEnabled);

        Run("click shoot_fire_button");
        // With item 0 the fire button is disabled, so the click leaves the weapon reloading at
        // 4/5. With item 1 the button stays enabled, and the shot interrupts the reload and spends
        // another round, leaving 2/4.
        Assert.Equal(stateAfterShot, weapon.CurrentFSMState);
        Assert.Equal(bullets, Text("UIShootObject/bullet"));
    }

    [Fact]
    public void WalkingStopsAtThePathEndAndWhileScoped()
    {
        Player player = Enter(0);
        Run("click shoot_right_button", "wait 2.5");
        // A path position of 1 is the end of the camera path. Moving right is blocked there and
        // the right button is hidden.
        Assert.Equal(1f, PlayerCamera.Instance.PathPosition);
        Assert.False(player.CanMoveRight);
        Assert.Null(Find("UIShootObject/shoot_right_button"));
        Assert.NotNull(Find("UIShootObject/shoot_left_button"));

        Run("click shoot_sight_button", "wait 0.5");
        Assert.True(player.Weapon.IsScopeEnable);
        Assert.Null(Find("UIShootObject/shoot_left_button"));
        // The left-move handler is called directly because its button is hidden while scoped. The
        // camera must stay at the end of the path, between 0.99 and 1.
        Find("UIShootObject").GetComponent<UIShootObject>().ClickLeftGoButton();
        Run("wait 1");
        Assert.InRange(PlayerCamera.Instance.PathPosition, 0.99f, 1f);
    }

    [Fact]
    public void DragAboveTheBottomFifthTurnsTheCameraAndNightVisionToggles()
    {
        Enter(0);
        Transform camera = Camera.mainCamera.transform;
        Vector3 look = camera.eulerAngles;
        // Both drags move 100 to the right, one starting at y 50 and the other at y 400. Only the
        // higher one turns the camera.
        Run("drag 600 50 100 0");
        Assert.Equal(look, camera.eulerAngles);
        Run("drag 600 400 100 0");
        Assert.NotEqual(look, camera.eulerAngles);

        Run("click shoot_infrared_button");
        Assert.Equal(InfraredManager.ViewMode.Infrared, ViewManager.Instance.CurrentViewMode);
        Run("click shoot_infrared_button");
        Assert.Equal(InfraredManager.ViewMode.Normal, ViewManager.Instance.CurrentViewMode);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void StunGrenadeUsesAnAnestheticOnlyWhenOneIsLeft(int drinks)
    {
        PlayerPrefs.SetInt("Drink", drinks);
        Enter(0);
        Run("click shoot_grenade_button");
        // With one anesthetic it is used up. With none, the count stays at 0 rather than going
        // negative.
        Assert.Equal(0, PlayerPrefs.GetInt("Drink"));
    }
}
