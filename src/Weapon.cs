/*
 * Runs the weapon as a timed state machine. Each action method checks CurrentFSMState, SetState
 * records the new state and when it ends, and Update, once that time passes, moves to the next
 * state, adding rounds during reloads. CurrentFSMState is 0 after Init, so nothing works until
 * Draw starts it. DRAW, SCOPE_IN, SCOPE_OUT, RECHAMBER and a non-bolt FIRE all return to IDLE; a
 * bolt-action FIRE goes through RECHAMBER first.
 */
using UnityEngine;

/// <summary>
/// The player's weapon: a state machine (idle, reloading, rechambering, firing, drawing, walking,
/// scope in and out) timed from its WeaponData, with its magazine, sight and reticle.
/// </summary>
public class Weapon : MonoBehaviour
{
    public const int IDLE = 1;
    public const int RELOAD = 2;
    public const int RECHAMBER = 3;
    public const int FIRE = 4;
    public const int DRAW = 6;
    public const int WALK = 7;
    public const int SCOPE_IN = 8;
    public const int SCOPE_OUT = 9;

    private const float FireTime = 0.1f;
    private const float DrawTime = 0.5f;
    private const float ScopeTime = 0.3f;

    /// <summary>
    /// The aiming mark, shown while the weapon can fire.
    /// </summary>
    public class SightReticle
    {
        public bool isVisual;

        public void SetVisual(bool isVisual)
        {
            this.isVisual = isVisual;
        }
    }

    /// <summary>
    /// The scope; IsDraing is set while night vision is drawn over it.
    /// </summary>
    public class WeaponSight
    {
        public bool IsDraing;
    }

    public int CurrentFSMState;
    public WeaponData CurrentWeaponData;
    public int BulletCount;
    public int MaxBullet;
    public bool IsScopeEnable;
    public SightReticle CurrentSightReticle = new SightReticle();
    public WeaponSight Sight = new WeaponSight();

    private Player player;
    private float stateEndTime;
    private int walkFrame;

    public WeaponData.MagazineType CurrentMagazineType
    {
        get { return CurrentWeaponData.magazinType; }
    }

    /// <summary>
    /// Must come first, because every other method reads CurrentWeaponData; the magazine starts
    /// full.
    /// </summary>
    public void Init(WeaponData data, Player player)
    {
        CurrentWeaponData = data;
        MaxBullet = data.magazineCapacity;
        BulletCount = MaxBullet;
        this.player = player;
    }

    /// <summary>
    /// stateEndTime is absolute game time. For example, SetState(FIRE, 0.1f) at Time.time 12.0 ends
    /// the shot at 12.1.
    /// </summary>
    private void SetState(int state, float seconds)
    {
        CurrentFSMState = state;
        stateEndTime = Time.time + seconds;
    }

    public void Draw()
    {
        SetState(DRAW, DrawTime);
    }

    /// <summary>
    /// Fires from idle, or breaks off the reload of an internal magazine.
    /// </summary>
    public void Fire()
    {
        // A shot needs at least one round and the IDLE state, or a reload in progress on an
        // internal magazine; walking, drawing or a shot still running all block it.
        bool canBreakReload = CurrentFSMState == RELOAD && CurrentMagazineType == WeaponData.MagazineType.Internal;
        if (BulletCount < 1 || (CurrentFSMState != IDLE && !canBreakReload))
        {
            return;
        }
        BulletCount--;
        Debug.Log("Shot, " + BulletCount + "/" + MaxBullet + " left");
        SetState(FIRE, FireTime);
    }

    public void Reload()
    {
        if (CurrentFSMState != IDLE || BulletCount >= MaxBullet)
        {
            return;
        }
        WeaponData data = CurrentWeaponData;
        // Only an internal magazine adds loadStartTime, and only for its first round. For example,
        // with capacity 5 and 3 rounds loaded, loadStartTime 0.5, loadLoopTime 0.4 and loadSpeed
        // 2: the reload takes 0.45 s, then round 4 is added and another 0.2 s passes, then round 5
        // is added and RECHAMBER runs for (loadEndTime + rechamberTime) / 2.
        float start = CurrentMagazineType == WeaponData.MagazineType.Internal ? data.loadStartTime : 0f;
        SetState(RELOAD, (start + data.loadLoopTime) / data.loadSpeed);
    }

    public void ToggleScope()
    {
        if (CurrentFSMState != IDLE)
        {
            return;
        }
        IsScopeEnable = !IsScopeEnable;
        NGUITools.SetActive(player.SightObject, IsScopeEnable);
        SetState(IsScopeEnable ? SCOPE_IN : SCOPE_OUT, ScopeTime);
        PlayerCamera.Instance.SetCurrentCamerFieldOfView();
    }

    public void Walk()
    {
        // Walk has no timer and must be repeated every frame; Update falls back to IDLE once two
        // frames pass without it. For example, a call at frame 10 is still WALK at frame 11 and
        // IDLE at frame 12.
        if (CurrentFSMState == IDLE || CurrentFSMState == WALK)
        {
            CurrentFSMState = WALK;
            walkFrame = Time.frameCount;
        }
    }

    void Update()
    {
        if (CurrentFSMState == WALK)
        {
            if (Time.frameCount > walkFrame + 1)
            {
                CurrentFSMState = IDLE;
            }
            return;
        }
        // State 0 means the weapon has not been drawn yet; any timed state waits here until
        // stateEndTime.
        if (CurrentFSMState == 0 || Time.time < stateEndTime)
        {
            return;
        }
        WeaponData data = CurrentWeaponData;
        if (CurrentFSMState == FIRE && data.weaponAction == WeaponData.TypeMotion.Bolt)
        {
            SetState(RECHAMBER, data.rechamberTime / data.loadSpeed);
        }
        else if (CurrentFSMState == RELOAD && CurrentMagazineType == WeaponData.MagazineType.External)
        {
            // An external magazine is filled in one step when the reload ends, and then the gun is
            // rechambered.
            BulletCount = MaxBullet;
            SetState(RECHAMBER, data.rechamberTime / data.loadSpeed);
        }
        else if (CurrentFSMState == RELOAD)
        {
            BulletCount++;
            if (BulletCount < MaxBullet)
            {
                SetState(RELOAD, data.loadLoopTime / data.loadSpeed);
            }
            else
            {
                SetState(RECHAMBER, (data.loadEndTime + data.rechamberTime) / data.loadSpeed);
            }
        }
        else
        {
            CurrentFSMState = IDLE;
        }
    }
}
