/*
 * Places the camera at a point on a CameraPath, sampled at PathPosition from 0 to 1, and adds a
 * look offset built from drags to the path's rotation. The two-argument SetPathPosition must run
 * first to hand over the path; until then transform updates are skipped. Player.Update moves
 * PathPosition while walking, and drags count only in the Play state.
 */
using UnityEngine;

/// <summary>
/// The camera of the test range and the levels: stands on the camera path, turns with drags and
/// zooms with the scope.
/// </summary>
public class PlayerCamera : SingletonUnity<PlayerCamera>
{
    public enum State
    {
        NONE,
        Play,
    }

    public const float DefaultFov = 60f;

    public float Shake;
    public float PathPosition;
    public State cameraState = State.NONE;
    public float weaponFieldOfView = DefaultFov;

    private CameraPath path;
    private Vector2 lookDelta;

    public bool AllowMove
    {
        get { return cameraState == State.Play; }
    }

    public void SetDefaultDelta()
    {
        lookDelta = Vector2.zero;
        UpdateTransform();
    }

    public void SetPathPosition(float position, CameraPath cameraPath)
    {
        path = cameraPath;
        SetPathPosition(position);
    }

    public void SetPathPosition(float position)
    {
        // Clamping keeps the camera on the path, so 1.2 becomes 1, the end that
        // Player.CanMoveRight checks for.
        PathPosition = Mathf.Clamp01(position);
        UpdateTransform();
    }

    public void SetCameraState(State state)
    {
        cameraState = state;
    }

    /// <summary>
    /// The scope zooms by the weapon's power.
    /// </summary>
    public void SetCurrentCamerFieldOfView()
    {
        Weapon weapon = SingletonDontDestoryUnity<GameManger>.Instance.Player.Weapon;
        // With the scope on, a maxPower of 4 gives 60 / 4 = 15 degrees.
        GetComponent<Camera>().fieldOfView = weapon.IsScopeEnable ? DefaultFov / weapon.CurrentWeaponData.maxPower : DefaultFov;
    }

    public void SetDefaultFov()
    {
        GetComponent<Camera>().fieldOfView = DefaultFov;
    }

    public void SetWeaponCamerFieldOfView()
    {
        weaponFieldOfView = DefaultFov;
    }

    public void OnTouchInput(Vector2 delta)
    {
        if (AllowMove)
        {
            // A 50-pixel sideways drag adds 5 degrees of turn.
            lookDelta += delta * 0.1f;
            UpdateTransform();
        }
    }

    private void UpdateTransform()
    {
        if (path == null)
        {
            return;
        }
        Vector3 position = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        path.Evaluate(PathPosition, ref position, ref rotation);
        transform.position = position;
        // Rebuilt from the path every time, so the offset never stacks; y is negated so an upward
        // drag tilts the view up.
        transform.eulerAngles = rotation.eulerAngles + new Vector3(-lookDelta.y, lookDelta.x, 0f);
    }
}
