/*
 * Builds one entry of the store's weapon list. InitWeaponItem subscribes the entry to the store's
 * selectIndex and updateShowState callbacks, and a click passes its index to the store's
 * FinishSelect. Whenever the store invokes those callbacks, each subscribed item refreshes its
 * highlight and its Owned or Equipped label.
 */
using UnityEngine;

/// <summary>
/// One weapon in the store's list: its name, whether it is selected, owned or equipped; a click
/// selects it.
/// </summary>
public class WeaponStoreItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel StateLabel;
    public GameObject SelectObject;
    public ParticleSystem SelectParticle;

    private int index;
    private WeaponData weaponData;
    private UIStoreObject store;

    public void InitWeaponItem(int i, WeaponData data, UIStoreObject store)
    {
        index = i;
        weaponData = data;
        this.store = store;
        NameLabel.text = data.weaponDisplayName;
        store.selectIndex += OnSelect;
        store.updateShowState += UpdateShowState;
        // Starts unhighlighted; only a later selectIndex call can turn it on.
        NGUITools.SetActive(SelectObject, false);
        UpdateShowState();
    }

    void OnSelect(int selectIndex)
    {
        // SelectObject is switched first because SetPlayParticleSystem also needs it active before
        // it plays.
        NGUITools.SetActive(SelectObject, selectIndex == index);
        SetPlayParticleSystem(selectIndex == index);
    }

    void UpdateShowState()
    {
        // A stored state below 1 leaves the label empty; otherwise IsEquipped chooses between
        // Equipped and Owned.
        if (PlayerDataManager.GetWeaponState(weaponData.tableName) < 1)
        {
            StateLabel.text = string.Empty;
        }
        else if (IsEquipped())
        {
            StateLabel.text = "Equipped";
        }
        else
        {
            StateLabel.text = "Owned";
        }
    }

    private bool IsEquipped()
    {
        string name = weaponData.tableName;
        // Night vision and vehicles each have their own equipped slot; every other type is
        // compared with the current weapon.
        if (weaponData.weaponType == WeaponData.WeaponType.TVG)
        {
            return PlayerDataManager.GetCurrentUseVision() == name;
        }
        if (weaponData.weaponType == WeaponData.WeaponType.ORV)
        {
            return PlayerDataManager.GetCurrentUseTruck() == name;
        }
        return PlayerDataManager.GetCurrentUseWeapon() == name;
    }

    public void SetPlayParticleSystem(bool isEnable)
    {
        if (isEnable && SelectObject.active)
        {
            SelectParticle.Play();
        }
        else
        {
            SelectParticle.Stop();
        }
    }

    void OnClick()
    {
        store.FinishSelect(index);
    }
}
