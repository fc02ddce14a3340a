/*
 * Holds at most one model object, made by OnlyCreateWeapon or CreateWeapon and moved by
 * InitSmoothFinger and StopSmooth. Update reads the held left mouse button on the right half of
 * the screen: in WAIT_STATE a real drag only calls OnSmoothStart, while in SMOOTH_STATE, set by
 * InitSmoothFinger, drags turn the model. NONE, set by StopCameraTween, ignores drags.
 */
using System;
using UnityEngine;

/// <summary>
/// Shows the selected weapon's model (a blank placeholder object) on the store's stand. While the
/// store waits, a drag on the model's side of the screen starts inspecting it (OnSmoothStart), and
/// further drags turn it.
/// </summary>
public class UIShowWeaponModel : SingletonUnity<UIShowWeaponModel>
{
    public enum LookWeaponState
    {
        NONE,
        WAIT_STATE,
        SMOOTH_STATE,
    }

    public Action OnSmoothStart;
    public Action OnSmoothEnd;

    public LookWeaponState lookState = LookWeaponState.NONE;
    public GameObject weaponObject;

    private Vector3 preMouse;

    public void SetSmooth(LookWeaponState state)
    {
        lookState = state;
    }

    public void OnlyCreateWeapon(WeaponTableData data, Vector3 position, Vector3 angel, float scale)
    {
        // Replacing any earlier model keeps only one object on the stand.
        DestroyWeapon();
        weaponObject = new GameObject(data.CurrentData.weaponName);
        weaponObject.transform.parent = transform;
        weaponObject.transform.position = position;
        weaponObject.transform.eulerAngles = angel;
        // A scale of 2 gives (2, 2, 2).
        weaponObject.transform.localScale = Vector3.one * scale;
    }

    public void CreateWeapon(WeaponTableData data, Vector3 position, Vector3 angel, float scale)
    {
        OnlyCreateWeapon(data, position, angel, scale);
        SetWeaponActive(true);
    }

    public void SetWeaponActive(bool isActive)
    {
        if (weaponObject != null)
        {
            weaponObject.SetActive(isActive);
        }
    }

    public void DestroyWeapon()
    {
        if (weaponObject != null)
        {
            Destroy(weaponObject);
            // Cleared at once because Destroy only takes effect later in the frame, so later null
            // checks see no model.
            weaponObject = null;
        }
    }

    public void InitSmoothFinger(Vector3 position, Vector3 angel)
    {
        lookState = LookWeaponState.SMOOTH_STATE;
        MoveWeapon(position, angel);
    }

    public void StopSmooth(Vector3 position, Vector3 angel)
    {
        lookState = LookWeaponState.WAIT_STATE;
        MoveWeapon(position, angel);
    }

    public void StopCameraTween()
    {
        lookState = LookWeaponState.NONE;
    }

    private void MoveWeapon(Vector3 position, Vector3 angel)
    {
        if (weaponObject != null)
        {
            weaponObject.transform.position = position;
            weaponObject.transform.eulerAngles = angel;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Starting from the press point keeps the first drag frame from jumping by the
            // distance since the last drag.
            preMouse = Input.mousePosition;
        }
        // preMouse is not updated while the pointer is on the left half, so coming back gives a
        // delta from the last right-half point.
        if (!Input.GetMouseButton(0) || Input.mousePosition.x < Screen.width * 0.5f || weaponObject == null)
        {
            return;
        }
        Vector3 delta = Input.mousePosition - preMouse;
        preMouse = Input.mousePosition;
        // A still pointer does nothing, so OnSmoothStart fires only on real movement.
        if (delta == Vector3.zero)
        {
            return;
        }
        // Without an OnSmoothStart set, a drag in WAIT_STATE does nothing, and the state is not
        // changed here.
        if (lookState == LookWeaponState.WAIT_STATE && OnSmoothStart != null)
        {
            OnSmoothStart();
        }
        else if (lookState == LookWeaponState.SMOOTH_STATE)
        {
            // Only sideways motion turns the model, 1 degree per pixel about y: a 30-pixel drag to
            // the right turns it by -30 degrees.
            weaponObject.transform.eulerAngles += new Vector3(0f, -delta.x, 0f);
        }
    }
}
