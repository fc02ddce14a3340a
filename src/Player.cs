using UnityEngine;

/// <summary>
/// The player of the test range and the levels: holds its weapon, walks along the camera path and
/// uses its items.
/// </summary>
public class Player : MonoBehaviour
{
    public enum TouchEvent
    {
        Sight,
        Load,
        Shoot,
        WalkOne,
        WalkTwo,
    }

    /// <summary>
    /// Part of the path walked in a second.
    /// </summary>
    private const float WalkSpeed = 0.25f;

    public Weapon Weapon;
    public float MoveSpeed;
    public bool IsMotionMode = false;
    public GameObject SightObject;

    public bool CanMoveLeft
    {
        get { return PlayerCamera.Instance.PathPosition > 0f; }
    }

    public bool CanMoveRight
    {
        get { return PlayerCamera.Instance.PathPosition < 1f; }
    }

    /// <summary>
    /// True while the sight turns in or out.
    /// </summary>
    public bool PlayerSightTurn
    {
        get { return Weapon.CurrentFSMState == Weapon.SCOPE_IN || Weapon.CurrentFSMState == Weapon.SCOPE_OUT; }
    }

    public void CreateWeapon(WeaponData data)
    {
        Weapon = new GameObject(data.weaponName).AddComponent<Weapon>();
        Weapon.transform.parent = transform;
        Weapon.Init(data, this);
    }

    public void SetWeaponIn()
    {
        Weapon.Draw();
    }

    public void DestroyWeapon()
    {
        Destroy(Weapon.gameObject);
    }

    public void SetTouchEvent(TouchEvent touchEvent)
    {
        switch (touchEvent)
        {
            case TouchEvent.Sight:
                Weapon.ToggleScope();
                break;
            case TouchEvent.Load:
                Weapon.Reload();
                break;
            case TouchEvent.Shoot:
                Weapon.Fire();
                break;
            default:
                Weapon.Walk();
                break;
        }
    }

    public void UseNightVision(bool isUse)
    {
        ViewManager.Instance.CurrentViewMode = isUse ? InfraredManager.ViewMode.Infrared : InfraredManager.ViewMode.Normal;
    }

    public bool isCanUseProp()
    {
        return PlayerDataManager.GetItemCount("Drink") > 0;
    }

    /// <summary>
    /// Throws a stun grenade, which takes one anesthetic.
    /// </summary>
    public void UseStunGrenade()
    {
        PlayerDataManager.AddDrink(-1);
        Debug.Log("Stun grenade thrown");
    }

    void Update()
    {
        if (MoveSpeed != 0f && Weapon.CurrentFSMState == Weapon.WALK)
        {
            PlayerCamera.Instance.SetPathPosition(PlayerCamera.Instance.PathPosition + MoveSpeed * WalkSpeed * Time.deltaTime);
        }
    }
}
