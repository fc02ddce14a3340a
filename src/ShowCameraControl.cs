using System.Collections;
using UnityEngine;

/// <summary>
/// Points the menu camera at the backdrop scene or at the weapon store's stand, and blurs the
/// backdrop behind a screen.
/// </summary>
public class ShowCameraControl : SingletonUnity<ShowCameraControl>
{
    private Vector3 ScencePosition = new Vector3(0f, 1.5f, -6f);
    private Vector3 StorePosition = new Vector3(1.8f, 1.2f, 1.2f);

    public bool isBlur = false;
    public bool isWeaponStore = false;

    public void StartLookScence()
    {
        StartLookScence(true);
    }

    /// <summary>
    /// Moves the camera to the store's stand or the backdrop view, gliding there when isTween.
    /// </summary>
    public void StartLookScence(bool isTween)
    {
        Vector3 position = isWeaponStore ? StorePosition : ScencePosition;
        if (isTween)
        {
            Hashtable table = new Hashtable();
            table.Add("position", position);
            table.Add("time", 0.5f);
            iTween.MoveTo(Camera.mainCamera.gameObject, table);
        }
        else
        {
            Camera.mainCamera.transform.position = position;
        }
    }

    public void BlurLookScene(bool isEnable)
    {
        isBlur = isEnable;
    }

    public void SetWeaponStore(bool isEnable)
    {
        isWeaponStore = isEnable;
        StartLookScence(true);
    }
}
