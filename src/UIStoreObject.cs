/*
 * Runs a store screen that lists every item of one WeaponData.WeaponType class in a scrollable
 * grid, shows the selected item's stats, and offers unlock, buy, equip, upgrade and test-shoot
 * actions. Enter or Resume builds the grid through InitItem, which calls FinishSelect;
 * FinishSelect sets mWeaponTableData, then ShowWeapon fills the labels and LoadWeapon either shows
 * the 3D model or starts an asset download. Button clicks arrive through OnDoAction, which is
 * registered with UIEventHandler while the screen is active, and purchases go through ClikBuy and
 * UseCoins. The handlers share mWeaponTableData, currentSelectName and currentSelectId, so a
 * selection must exist before any click is handled. Exit and Suspend undo the registration, return
 * grid items to the pool and drop event subscribers.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Dorvotra.Config;
using Dorvotra.Resource;

public partial class UIStoreObject : UIObject
{
    /// <summary>
    /// Raised by FinishSelect with the newly selected grid index. Exit and Suspend set it to null,
    /// so subscribers are dropped each time the screen leaves.
    /// </summary>
    public delegate void SelectIndex(int index);
    public event SelectIndex selectIndex;
    /// <summary>
    /// Raised after a successful purchase and after equipping, so listeners can refresh how owned
    /// or equipped items look. It is cleared together with selectIndex.
    /// </summary>
    public delegate void UpdateShowState();
    public event UpdateShowState updateShowState;

    /// <summary>
    /// Grid entries in display order. ItemList[i] corresponds to weaponNameList[i] and is named
    /// "WeaponStoreItem" + i. The objects come from myItemPool and are handed back to it on Exit
    /// and Suspend.
    /// </summary>
    List<GameObject> ItemList = new List<GameObject>();
    /// <summary>
    /// Names returned by DataManager for the current class. Every index used by FinishSelect,
    /// ItemList and the neighbour searches refers to this list.
    /// </summary>
    List<string> weaponNameList;

    /// <summary>
    /// Created in Awake. Exit and Suspend call RecyleItem on it, so it has to exist before the
    /// screen is first left.
    /// </summary>
    ItemPool myItemPool;

    public GameObject uiGridObject;
    public UILabel[] ItemValueLabel;
    public UISprite[] ItemIconSprite;
    public UILabel[] ItemNameLabel;
    public UILabel weaponNameLabel;
    public UILabel weaponDescriptNameLabel;
    public UILabel weaponAreaLabel;
    public GameObject WeaponStoreBuyOneObject;
    public GameObject WeaponStoreBuyTwoObject;
    public GameObject WeaponStoreUnlockObject;
    public UILabel WeaponStoreUnlockTipsLabel;
    public GameObject WeaponStoreBuyOneOffPriceObject;
    public UILabel WeaponStoreBuyOneOffPriceValueLabel;
    public UISprite WeaponStoreBuyOneIconSprite;
    public UILabel WeaponStoreOnePriceValueLabel;
    public UILabel WeaponStoreBuyOneValueLabel;
    public UILabel WeaponStoreBuyTwoValueLabel;
    public GameObject WeaponStoreBuyTwoOffPriceObject;
    public UILabel WeaponStoreBuyTwoOffPriceValueLabel;
    public GameObject WeaponStoreEquipObject;
    public UILabel WeaponEquipLabel;
    public UIButton WeaponEquipButton;
    public GameObject WeaponDownloadingObject;
    public UILabel WeaponDownloadUIlabel;
    public UISprite WeaponDownloadTipsSprite;
    public UIWidget ContainerInfo;
    public TweenAlpha ContainerAlpha;

    /// <summary>
    /// Rest pose for the model. CreateWeapon places the model here, and StopSmooth returns it here
    /// after an inspection.
    /// </summary>
    Vector3 weaponPosition = new Vector3(1.934f, 1.0478f, 3.2f);
    Vector3 weaponAngel = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// True from ClickShowWeapon until StopShowWeapon or StopLookWeapon. While it is set,
    /// FinishSelect ignores selection changes, and the back button and Escape leave inspection mode
    /// instead.
    /// </summary>
    bool isShowWeaponState = false;

    /// <summary>
    /// Target pose passed to InitSmoothFinger when inspection starts.
    /// </summary>
    Vector3 showWeaponPosition = new Vector3(1.749687f, 1.273266f, 3.2047f);
    Vector3 showWeaponAngel = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Key of the selected item. PlayerDataManager uses it for ownership, equipping and test-shoot
    /// tips, and it is passed to the upgrade and shoot screens. ShowWeapon sets it from
    /// weaponNameList.
    /// </summary>
    string currentSelectName;
    WeaponTableData mWeaponTableData;
    /// <summary>
    /// Asset being downloaded. It is set in LoadWeapon or YesClick and is not cleared afterwards,
    /// so UpdateDownLoadProgress also checks that the downloading panel is active.
    /// </summary>
    AssetBase currentDownloadAssetBase;

    /// <summary>
    /// Cast to WeaponData.WeaponType in InitItem. It survives Suspend, so Resume rebuilds the same
    /// class.
    /// </summary>
    int currentClassIndex;
    /// <summary>
    /// Grid index of the selection. It survives Suspend, so Resume reselects the same item.
    /// </summary>
    int currentSelectId;

    public GameObject WeaponStoreShootButtonObject;
    public GameObject WeaponStoreShootButtonTips;
    public GameObject WeaponStoreUpgradeButtonObject;

    /// <summary>
    /// Set by ShowWeaponInfo to the PlayerDataManager getter for the selected item's kind.
    /// ShowWeapon calls it only after ShowWeaponInfo, so that order must be kept.
    /// </summary>
    Func<string> GetWeaponEquipState;

    public UIScrollView uiScrollView;
    public UICenterOnChild uiCenterOnChild;

    /// <summary>
    /// Clipping panel of the scroll view. It is fetched the first time it is needed and then
    /// cached.
    /// </summary>
    UIPanel clipPanel;

    /// <summary>
    /// Reused every frame by UpdateDownLoadProgress. Its Length is reset to 0 each time instead of
    /// allocating a new builder.
    /// </summary>
    StringBuilder sb = new StringBuilder(512);

    public GameObject BottomContainer;
    public GameObject CenterContainer;

    public GameObject BuyWeaponButtonParentObject;
    public GameObject EquipButtonParentObject;

    /// <summary>
    /// Type 0 is used by Enter, 1 by Resume, 2 by PreExit and 3 by PreSuspend. Types 0 and 1 slide
    /// the containers in and show the top menu and fade; 2 and 3 do the reverse. Any other value
    /// does nothing.
    /// </summary>
    void PlayAnim(int type)
    {
        switch (type)
        {
            case 0:
                BottomContainer.animation.Play("UIBottomIn");
                CenterContainer.animation.Play("UICenterIn2");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 1:
                BottomContainer.animation.Play("UIBottomIn");
                CenterContainer.animation.Play("UICenterIn");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 2:
                BottomContainer.animation.Play("UIBottomOut");
                CenterContainer.animation.Play("UICenterOut");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
            case 3:
                BottomContainer.animation.Play("UIBottomOut");
                CenterContainer.animation.Play("UICenterOut2");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs when the component is created, so the pool is ready before Enter first calls InitItem.
    /// </summary>
    void Awake()
    {
        myItemPool = new ItemPool();
    }

    /// <summary>
    /// Optional arguments are objects[0] as the class index and objects[1] as the item index, both
    /// unboxed as int. Anything other than a boxed int throws an InvalidCastException. The model
    /// viewer's smooth-start and smooth-end callbacks are pointed at this screen's inspection
    /// methods.
    /// </summary>
    public override void Enter(Dorvotra.UI.UIState state, params object[] objects)
    {
        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(false);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(true);
        NGUITools.SetActive(gameObject, true);
        SingletonUnity<UIShowWeaponModel>.Instance.SetSmooth(UIShowWeaponModel.LookWeaponState.WAIT_STATE);
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothStart = ClickShowWeapon;
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothEnd = StopShowWeapon;
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);
        PlayAnim(0);

        // Reset first so that a call without arguments opens the first class and item, rather than
        // reusing a previous visit's selection.
        currentClassIndex = 0;
        currentSelectId = 0;

        if (objects.Length > 0)
        {
            currentClassIndex = (int)objects[0];
            if (objects.Length > 1)
            {
                currentSelectId = (int)objects[1];
            }
        }

        // Has to come after currentSelectId is set, because InitItem selects and scrolls to that
        // index.
        InitItem(currentClassIndex);
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();

        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, GameManger.FlurryWeaponStoreEnter, "all");
    }

    /// <summary>
    /// Same setup as Enter, except the class and item indices are not read from the arguments. The
    /// values stored before Suspend are reused, and PlayAnim(1) plays the alternate centre
    /// slide-in.
    /// </summary>
    public override void Resume(Dorvotra.UI.UIState state, params object[] objects)
    {
        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(false);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(true);
        SingletonUnity<UIShowWeaponModel>.Instance.SetSmooth(UIShowWeaponModel.LookWeaponState.WAIT_STATE);
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothStart = ClickShowWeapon;
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothEnd = StopShowWeapon;
        NGUITools.SetActive(gameObject, true);
        PlayAnim(1);
        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);
        InitItem(currentClassIndex);
        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
    }

    /// <summary>
    /// Undoes Enter. Once UnRegisterAction runs, clicks no longer reach the hidden screen, and the
    /// model viewer callbacks are cleared so they cannot call back into it.
    /// </summary>
    public override void Exit(Dorvotra.UI.UIState state, params object[] objects)
    {
        NGUITools.SetActive(gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
        // Hands the items back to the pool before ItemList is emptied. Clearing first would leave
        // the pool unaware of them.
        myItemPool.RecyleItem(ItemList);
        ItemList.Clear();
        selectIndex = null;
        updateShowState = null;

        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothStart = null;
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothEnd = null;
        SingletonUnity<UIShowWeaponModel>.Instance.StopCameraTween();
    }

    /// <summary>
    /// Starts the slide-out animations before Exit hides the object.
    /// </summary>
    public override void PreExit(Dorvotra.UI.UIState state, params object[] objects)
    {
        PlayAnim(2);
    }

    /// <summary>
    /// Starts the alternate slide-out, with UICenterOut2, before Suspend.
    /// </summary>
    public override void PreSuspend(Dorvotra.UI.UIState state, params object[] objects)
    {
        PlayAnim(3);
    }

    public override void Suspend(Dorvotra.UI.UIState state, params object[] objects)
    {
        NGUITools.SetActive(gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
        myItemPool.RecyleItem(ItemList);
        ItemList.Clear();
        selectIndex = null;
        updateShowState = null;

        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothStart = null;
        SingletonUnity<UIShowWeaponModel>.Instance.OnSmoothEnd = null;
        SingletonUnity<UIShowWeaponModel>.Instance.StopCameraTween();
    }

    /// <summary>
    /// Dispatches on the name of the clicked GameObject. A null event is ignored. Every case except
    /// the back button reads mWeaponTableData, so a selection must already exist.
    /// </summary>
    public override void OnDoAction(Dorvotra.UI.UIEventType eventType, UIEvent uiEvent, string eventValue)
    {
        if (uiEvent == null) return;

        switch (uiEvent.gameObject.name)
        {
            // Picks the currency for this button. When both prices are set (cost > -1 and cost2 >
            // 0), it pays with cost (type 0); with only cost it also uses type 0; otherwise type
            // 1. Example: cost 500 and cost2 20 makes this button pay 500.
            case "weapon_store_buy_one_button_bk":
                WeaponData wd = mWeaponTableData.CurrentData;
                if (wd.cost2 > 0 && wd.cost > -1)
                {
                    ClikBuy(0);
                }
                else if (wd.cost > -1)
                {
                    ClikBuy(0);
                }
                else
                {
                    ClikBuy(1);
                }
                break;
            // For the same cost 500 and cost2 20, this button pays with type 1 and the discounted
            // cost2. With only one price it falls back to the same choice as the other button.
            case "weapon_store_buy_two_button_bk":
                WeaponData wdd = mWeaponTableData.CurrentData;
                if (wdd.cost2 > 0 && wdd.cost > -1)
                {
                    ClikBuy(1);
                }
                else if (wdd.cost > -1)//money
                {
                    ClikBuy(0);
                }
                else
                {
                    ClikBuy(1);
                }
                break;
            case "weapon_store_equip_button_bk":
                Equiped();

                break;
            case "weapon_store_upgrade_button_bk":
                // Opens the upgrade screen, passing 3 and the selected item's name.
                GoNextState("UIWeaponUpgrade",  3, currentSelectName);
                break;
            case "weapon_store_shoot_button_bk":
                // Test shooting does nothing for ORV and TVG items. ShowWeaponInfo also hides the
                // shoot button for those types.
                if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV || mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.TVG)
                {
                    return;
                }
                // Records the shoot tip against the item's table name before the shoot screen
                // opens. ShowWeaponInfo and InitItem read that flag back to decide whether the tip
                // marker is visible.
                PlayerDataManager.SetTestShootTips(mWeaponTableData.BaseData.tableName);
                GoNextState("UIShootObject", currentSelectName);
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, "test_shoot", currentSelectName);
                break;
            
            // The top-menu back button only acts here while in inspection mode. In that case it
            // leaves inspection instead of leaving the screen.
            case "ui_top_menu_back_button_bk":
                if (isShowWeaponState)
                {
                    StopShowWeapon();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns particle playback on or off for every grid item that has a WeaponStoreItem component.
    /// Null entries and entries without the component are skipped.
    /// </summary>
    void SetItemParticleSystem(bool isEnable)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            GameObject go = ItemList[i];
            if (go != null)
            {
                WeaponStoreItem wsi = go.GetComponent<WeaponStoreItem>();
                if (wsi != null)
                {
                    wsi.SetPlayParticleSystem(isEnable);
                }
            }
        }
    }

    /// <summary>
    /// Enters inspection mode; Enter and Resume install it as the viewer's OnSmoothStart. It
    /// disables input on the current state, fades the container, slides the bottom bar out, freezes
    /// scrolling, moves the model to showWeaponPosition, and mutes grid particles and top-menu
    /// events.
    /// </summary>
    public void ClickShowWeapon()
    {
        isShowWeaponState = true;
        getCurrentState().Enable = false;
        ContainerAlpha.Play();

        BottomContainer.animation.Play("UIBottomOut");
        uiScrollView.enabled = false;
        SingletonUnity<UIShowWeaponModel>.Instance.InitSmoothFinger(showWeaponPosition, showWeaponAngel);
        SetItemParticleSystem(false);
        SingletonUnity<UITopMenuObject>.Instance.SetEnableEvent(false);
    }

    /// <summary>
    /// Leaves inspection mode without replaying the bottom slide-in. LoadWeapon calls it after
    /// every model creation, so selecting an item also reverses the fade and restores scrolling,
    /// even when inspection was not active.
    /// </summary>
    public void StopLookWeapon()
    {
        isShowWeaponState = false;
        getCurrentState().Enable = true;
        ContainerAlpha.PlayReverse();

        uiScrollView.enabled = true;
        SingletonUnity<UIShowWeaponModel>.Instance.StopSmooth(weaponPosition, weaponAngel);
        SetItemParticleSystem(true);
        SingletonUnity<UITopMenuObject>.Instance.SetEnableEvent(true);
    }

    /// <summary>
    /// Full exit from inspection, including the bottom slide-in. It is reached through OnSmoothEnd,
    /// the top-menu back button or Escape.
    /// </summary>
    public void StopShowWeapon()
    {
        isShowWeaponState = false;
        getCurrentState().Enable = true;
        uiScrollView.enabled = true;
        ContainerAlpha.PlayReverse();

        BottomContainer.animation.Play("UIBottomIn");
        SingletonUnity<UIShowWeaponModel>.Instance.StopSmooth(weaponPosition, weaponAngel);
        SetItemParticleSystem(true);
        SingletonUnity<UITopMenuObject>.Instance.SetEnableEvent(true);
    }

    /// <summary>
    /// Rebuilds the grid for a class. Earlier pooled items are deactivated and the grid's children
    /// detached, so only the new items get laid out. currentSelectId must be a valid index into the
    /// new list, because FinishSelect indexes weaponNameList with it; that includes a class with no
    /// items at all.
    /// </summary>
    public void InitItem(int classIndex)
    {
        weaponNameList = DataManager.GetWeaponNameList((WeaponData.WeaponType)classIndex);

        myItemPool.SetActive(false);
        string itemName = "WeaponStoreItem";
        UIGrid uiGrid = uiGridObject.GetComponent<UIGrid>();
        ItemList.Clear();
        uiGridObject.transform.DetachChildren();
        for (int i = 0; i < weaponNameList.Count; i++)
        {
            GameObject newItem = NGUITools.AddMyChild(uiGridObject, myItemPool.GetItem(itemName));
            newItem.name = "WeaponStoreItem" + i;
            ItemList.Add(newItem);
            WeaponData wd = DataManager.GetWeaponTableData(weaponNameList[i]).CurrentData;
            WeaponStoreItem wsi = newItem.GetComponent<WeaponStoreItem>();
            wsi.InitWeaponItem(i, wd, this);
        }
        // The grid and scroll view are laid out first, so that UpdateSelectPosition reads final
        // item positions.
        NGUITools.MarkParentAsChanged(uiGridObject);
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
        // When centring after a drag finishes, DragFinish may move the selection onto a visible
        // item.
        uiCenterOnChild.onFinished = DragFinish;
        FinishSelect(currentSelectId);
        UpdateSelectPosition(currentSelectId);

        // mWeaponTableData has been set by the FinishSelect call above. Here the tip marker is
        // only hidden; ShowWeaponInfo also shows it for weapon-type items.
        if (!PlayerDataManager.GetTestShootTips(mWeaponTableData.BaseData.tableName))
        {
            WeaponStoreShootButtonTips.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Fills the name, description, region and seven stat rows, so the three arrays need at least
    /// seven entries. ORV and TVG items fill two rows and blank the other five; all other types
    /// fill all seven and show the shoot button. It also chooses which equipped-item getter
    /// GetWeaponEquipState uses.
    /// </summary>
    public void ShowWeaponInfo()
    {
        WeaponData wd = mWeaponTableData.CurrentData;
        weaponNameLabel.text = wd.weaponDisplayName;
        if (wd.weaponType == WeaponData.WeaponType.ORV)
        {
            GetWeaponEquipState = PlayerDataManager.GetCurrentUseTruck;
            // Shown as whole-number percentages of 1 minus the value, so a shock of 0.25 displays
            // as 75 percent.
            ItemValueLabel[0].text = (1.0f - wd.shock).ToString("p0");
            ItemValueLabel[1].text = (1.0f - wd.frequency).ToString("p0");
            ItemValueLabel[2].text = string.Empty;
            ItemValueLabel[3].text = string.Empty;
            ItemValueLabel[4].text = string.Empty;
            ItemValueLabel[5].text = string.Empty;
            ItemValueLabel[6].text = string.Empty;
            ItemIconSprite[0].spriteName = "UI_infoicon_carbalence";
            ItemNameLabel[0].text = "Damper";
            ItemIconSprite[1].spriteName = "UI_infoicon_carsmooth";
            ItemNameLabel[1].text = "Spring";
            ItemIconSprite[2].spriteName = string.Empty;
            ItemIconSprite[3].spriteName = string.Empty;
            ItemIconSprite[4].spriteName = string.Empty;
            ItemIconSprite[5].spriteName = string.Empty;
            ItemIconSprite[6].spriteName = string.Empty;
            ItemNameLabel[2].text = string.Empty;
            ItemNameLabel[3].text = string.Empty;
            ItemNameLabel[4].text = string.Empty;
            ItemNameLabel[5].text = string.Empty;
            ItemNameLabel[6].text = string.Empty;
            // Every '#' in the description is displayed as a comma.
            weaponDescriptNameLabel.text = wd.description.Replace('#', ',');
            weaponAreaLabel.text = wd.rankRegion;
            NGUITools.SetActive(WeaponStoreShootButtonObject, false);
        }
        else if (wd.weaponType == WeaponData.WeaponType.TVG)
        {
            GetWeaponEquipState = PlayerDataManager.GetCurrentUseVision;
            // Both values are shown in seconds with an "s" suffix, for example 30 becomes "30s".
            ItemValueLabel[0].text = wd.batteryLife.ToString() + "s";
            ItemValueLabel[1].text = wd.PutOnTime.ToString() + "s";
            ItemValueLabel[2].text = string.Empty;
            ItemValueLabel[3].text = string.Empty;
            ItemValueLabel[4].text = string.Empty;
            ItemValueLabel[5].text = string.Empty;
            ItemValueLabel[6].text = string.Empty;
            ItemIconSprite[0].spriteName = "UI_infoicon_Thermaltime";
            ItemNameLabel[0].text = "Duration";
            ItemIconSprite[1].spriteName = "UI_infoicon_takeon";
            ItemNameLabel[1].text = "Activate Speed";
            ItemIconSprite[2].spriteName = string.Empty;
            ItemIconSprite[3].spriteName = string.Empty;
            ItemIconSprite[4].spriteName = string.Empty;
            ItemIconSprite[5].spriteName = string.Empty;
            ItemIconSprite[6].spriteName = string.Empty;
            ItemNameLabel[2].text = string.Empty;
            ItemNameLabel[3].text = string.Empty;
            ItemNameLabel[4].text = string.Empty;
            ItemNameLabel[5].text = string.Empty;
            ItemNameLabel[6].text = string.Empty;
            weaponDescriptNameLabel.text = wd.description.Replace('#', ',');
            weaponAreaLabel.text = wd.rankRegion;
            NGUITools.SetActive(WeaponStoreShootButtonObject, false);
        }
        else
        {
            GetWeaponEquipState = PlayerDataManager.GetCurrentUseWeapon;
            ItemIconSprite[0].spriteName = "UI_infoicon_damage_max";
            ItemNameLabel[0].text = "Max Damage";
            ItemIconSprite[1].spriteName = "UI_infoicon_damage";
            ItemNameLabel[1].text = "Damage";
            ItemIconSprite[2].spriteName = "UI_infoicon_stability";
            ItemNameLabel[2].text = "Stability";
            ItemIconSprite[3].spriteName = "UI_infoicon_zoom";
            ItemNameLabel[3].text = "Zoom";
            ItemIconSprite[4].spriteName = "UI_infoicon_magzinesize";
            ItemNameLabel[4].text = "Magazine";
            ItemIconSprite[5].spriteName = "UI_infoicon_reloadtime";
            ItemNameLabel[5].text = "Reload Time";
            ItemIconSprite[6].spriteName = "UI_infoicon_damagearea";
            ItemNameLabel[6].text = "Quality";
            ItemValueLabel[0].text = wd.maxDamage.ToString();
            ItemValueLabel[1].text = wd.damage.ToString();
            // Stability is 1 - Shake as a whole-number percentage, so a Shake of 0.1 shows 90
            // percent.
            ItemValueLabel[2].text = (1 - wd.Shake).ToString("p0");
            ItemValueLabel[3].text = wd.maxPower.ToString();
            ItemValueLabel[4].text = wd.magazineCapacity.ToString();
            // Reload time divided by loadSpeed. External magazines count one loop plus rechamber,
            // for example (1.2 + 0.6) / 1.5 = "1.20S". Other magazines count start, end, one loop
            // per round and rechamber, for example (0.5 + 0.5 + 0.4 × 5 + 0.6) / 2 = "1.80S". A
            // loadSpeed of 0 gives a float infinity, not an exception.
            float load = 0;
            if (wd.magazinType == WeaponData.MagazineType.External)
            {
                load = wd.loadLoopTime + wd.rechamberTime;
                load /= wd.loadSpeed;
            }
            else
            {
                load = wd.loadStartTime + wd.loadEndTime + wd.loadLoopTime * wd.magazineCapacity + wd.rechamberTime;
                load /= wd.loadSpeed;
            }
            ItemValueLabel[5].text = load.ToString("F2") + "S";
            ItemValueLabel[6].text = wd.Quality.ToString("p0");
            weaponDescriptNameLabel.text = wd.description.Replace('#', ',');
            weaponAreaLabel.text = wd.rankRegion;
            NGUITools.SetActive(WeaponStoreShootButtonObject, true);

            // Unlike InitItem, this branch sets the tip marker in both directions, from the
            // per-item flag.
            if (!PlayerDataManager.GetTestShootTips(mWeaponTableData.BaseData.tableName))
            {
                WeaponStoreShootButtonTips.SetActiveRecursively(false);
            }
            else
            {
                WeaponStoreShootButtonTips.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Ignored during inspection, so the model cannot change under the finger viewer. ShowWeapon
    /// runs before LoadWeapon because LoadWeapon may then hide the buttons that ShowWeapon just
    /// set, while a download is pending.
    /// </summary>
    public void FinishSelect(int index)
    {
        if (isShowWeaponState) return;
        currentSelectId = index;
        mWeaponTableData = DataManager.GetWeaponTableData(weaponNameList[index]);
        ShowWeapon(weaponNameList[index]);
        LoadWeapon();
        if (selectIndex != null)
        {
            selectIndex(index);
        }
    }

    /// <summary>
    /// If the chosen item is outside the clip area, the nearest visible neighbour in that direction
    /// is found and the scroll view is moved by the difference, so the item takes that neighbour's
    /// place. With no visible neighbour, FindOkPosition returns the item's own position and the
    /// move is zero.
    /// </summary>
    void UpdateSelectPosition(int index)
    {
        if (clipPanel == null)
        {
            clipPanel = uiScrollView.gameObject.GetComponent<UIPanel>();
        }
        Vector3 pos = ItemList[index].transform.position;
        if (!clipPanel.IsVisible(pos))
        {
            Vector3 newPos = FindOkPosition(clipPanel.IsPanelUp(pos), index);
            uiScrollView.MoveAbsolute(newPos - pos);
        }
    }

    /// <summary>
    /// For the upward direction it searches higher indices first, otherwise lower ones. It returns
    /// the first position the clip panel reports as visible.
    /// </summary>
    Vector3 FindOkPosition(bool updirection, int index)
    {
        if (updirection)
        {
            for (int i = index + 1; i < ItemList.Count; i++)
            {
                Vector3 pos = ItemList[i].transform.position;
                if (clipPanel.IsVisible(pos))
                {
                    return pos;
                }
            }
        }
        else
        {
            for (int i = index - 1; i > -1; i--)
            {
                Vector3 pos = ItemList[i].transform.position;
                if (clipPanel.IsVisible(pos))
                {
                    return pos;
                }
            }
        }
        return ItemList[index].transform.position;
    }

    /// <summary>
    /// Runs after a drag settles. If the selected item has scrolled out of view, the nearest
    /// visible item becomes the selection instead of scrolling back to the old one.
    /// </summary>
    void ForceShowSelect()
    {
        if (clipPanel == null)
        {
            clipPanel = uiScrollView.gameObject.GetComponent<UIPanel>();
        }
        Vector3 pos = ItemList[currentSelectId].transform.position;
        if (!clipPanel.IsVisible(pos))
        {
            FindNextIndex(clipPanel.IsPanelUp(pos), currentSelectId);
        }
    }

    /// <summary>
    /// Calls FinishSelect on the first visible neighbour in the given direction. If none is
    /// visible, the selection stays the same.
    /// </summary>
    void FindNextIndex(bool updirection, int index)
    {
        if (updirection)
        {
            for (int i = index + 1; i < ItemList.Count; i++)
            {
                Vector3 pos = ItemList[i].transform.position;
                if (clipPanel.IsVisible(pos))
                {
                    FinishSelect(i);
                    break;
                }
            }
        }
        else
        {
            for (int i = index - 1; i > -1; i--)
            {
                Vector3 pos = ItemList[i].transform.position;
                if (clipPanel.IsVisible(pos))
                {
                    FinishSelect(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// InitItem assigns this to uiCenterOnChild.onFinished.
    /// </summary>
    void DragFinish()
    {
        ForceShowSelect();
    }

    /// <summary>
    /// Type 0 charges cost through UseCoinsOne. Any other type charges cost2 scaled by
    /// discountAmount and rounded up, for example 25 × 0.7 = 17.5 becomes 18. ClikBuy treats a
    /// negative return as a failed purchase.
    /// </summary>
    public int UseCoins(WeaponData data, int currentSelect)
    {
        if (currentSelect == 0)
        {
            return PlayerDataManager.UseCoinsOne(data.cost);
        }
        else
        {
            return PlayerDataManager.UseCoinsTwo(Mathf.CeilToInt(data.cost2 * data.discountAmount));
        }
    }

    /// <summary>
    /// On a negative result, it opens the money or gold menu with the negated value and stops, so
    /// nothing is saved. On success, it marks the item owned, switches the panel to Equip, shows
    /// the upgrade button, opens the purchase dialog and records the achievement, sound and events.
    /// </summary>
    void ClikBuy(int moenyType)
    {
        int cost = UseCoins(mWeaponTableData.CurrentData, moenyType);
        if (cost < 0)
        {
            if (moenyType == 0)
            {
                GoNextState("UIMoneyMenu", -cost);
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryBuyJumpEvent, "money", "buy_weapon");
            }
            else
            {
                GoNextState("UIGoldMenu", -cost);
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryBuyJumpEvent, "gold", "buy_weapon");
            }
            return;
        }

        // State 1 marks the item as owned. ShowWeapon and LoadWeapon treat any state below 1 as
        // not owned.
        PlayerDataManager.SaveWeaponState(currentSelectName, 1);
        UpdateLabelInfo(0, null);
        if (updateShowState != null)
        {
            updateShowState();
        }
        
        SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("ShowBuyNewWeapon", BuyWeaponClickOK, null, mWeaponTableData);
        NGUITools.SetActive(WeaponStoreUpgradeButtonObject, true);
        if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV || mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.TVG)
        {
            // This pair of anchor offsets, one for ORV/TVG and one for everything else, is
            // repeated in LoadWeapon and DownLoadFinish. Changing one without the others moves the
            // button differently depending on the path taken.
            WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.41f, -0.4333333f);
        }
        else
        {
            WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.1575f, -0.4333333f);
        }
        Singleton<AchievementManager>.Instance.AddAchievementBuyWeapon(mWeaponTableData);
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UIWeaponPurchase);
        if (moenyType == 0)
        {
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, "weapon_buy_money", currentSelectName);
        }
        else
        {
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, "weapon_buy_gold", currentSelectName);
            // Sends "True" when the gold price was discounted, that is when discountAmount < 1,
            // and "False" otherwise.
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, "weapon_buy_sales", (mWeaponTableData.CurrentData.discountAmount < 1).ToString());
        }
        SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurrryWeaponStoreTitle, "weapon_buy_level", PlayerDataManager.GetPlayerLevel().ToString());
    }

    /// <summary>
    /// Callback for OK on the purchase dialog. If the main guide is at its BuyRifle step, the
    /// EquipRifle step starts.
    /// </summary>
    void BuyWeaponClickOK(object type)
    {
        if (MainGuideManager.Instance.GuideState<MainGuideManager.BuyRifle>())
        {
            MainGuideManager.Instance.StartGuide<MainGuideManager.EquipRifle>();
        }
    }

    /// <summary>
    /// Stores the selection in the slot for its kind: vision for TVG, boat or truck for ORV
    /// depending on inWater, and weapon for everything else. The panel is then switched to the
    /// disabled "Equipped" state.
    /// </summary>
    private void Equiped()
    {
        if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.TVG)
        {
            PlayerDataManager.SetCurrentUseVision(currentSelectName);
        }
        else if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV)
        {
            if (mWeaponTableData.BaseData.inWater)
            {
                PlayerDataManager.SetCurrentUseBoat(currentSelectName);
            }
            else
            {
                PlayerDataManager.SetCurrentUseTruck(currentSelectName);
            }

        }
        else
        {
            PlayerDataManager.SetCurrentUseWeapon(currentSelectName);
        }
        UpdateLabelInfo(1, null);
        if (updateShowState != null)
        {
            updateShowState();
        }
        SingletonDontDestoryUnity<AudioManager>.Instance.PlaySound(AudioManager.UIWeaponEquip);
    }

    /// <summary>
    /// Non-null data means the item is not owned: an unlock message appears if the star count is
    /// short, otherwise price panels appear. Null data means the item is owned: type 0 shows an
    /// enabled Equip button, type 1 a disabled "Equipped" one, and other types change nothing. ORV
    /// items then hide the equip panel in every case.
    /// </summary>
    public void UpdateLabelInfo(int type, WeaponData data)
    {
        if (data != null)
        {
            string showStr = string.Empty;
            // An item with no unlockRegion skips the star check and goes straight to the price
            // panels.
            if (!string.IsNullOrEmpty(data.unlockRegion))
            {
                if (PlayerDataManager.GetHaveStarCount(data.unlockRegion) < data.unlockMedal)
                {
                    // For example, unlockMedal 12 produces "Gain 12 :) in " followed by the region
                    // name and " to unlock".
                    showStr = "Gain " + data.unlockMedal + " " + ":)" + " in " + data.unlockRegion + " to unlock";
                }
                else
                {
                    showStr = string.Empty;
                }
            }

            if (!string.IsNullOrEmpty(showStr))
            {
                NGUITools.SetActive(WeaponStoreBuyOneObject, false);
                NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
                NGUITools.SetActive(WeaponStoreEquipObject, false);
                NGUITools.SetActive(WeaponStoreUnlockObject, true);
                WeaponStoreUnlockTipsLabel.text = showStr;
            }
            else
            {
                NGUITools.SetActive(WeaponStoreUnlockObject, false);
                // cost > -1 counts a cost of 0 as a valid price, while cost2 needs to be above 0.
                // With both set, the two-button panel shows cost on one side and the gold price on
                // the other.
                if (data.cost > -1 && data.cost2 > 0)
                {
                    NGUITools.SetActive(WeaponStoreBuyOneObject, false);
                    NGUITools.SetActive(WeaponStoreBuyTwoObject, true);
                    NGUITools.SetActive(WeaponStoreEquipObject, false);
                    WeaponStoreBuyOneValueLabel.text = data.cost.ToString();
                    // Only cost2 is discounted. With cost2 40 and discountAmount 0.75, the main
                    // label shows 30 and the off-price label shows 40.
                    if (data.discountAmount < 1)
                    {
                        NGUITools.SetActive(WeaponStoreBuyTwoOffPriceObject, true);
                        WeaponStoreBuyTwoValueLabel.text = Mathf.CeilToInt(data.cost2 * data.discountAmount).ToString();
                        WeaponStoreBuyTwoOffPriceValueLabel.text = data.cost2.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(WeaponStoreBuyTwoOffPriceObject, false);
                        WeaponStoreBuyTwoValueLabel.text = data.cost2.ToString();
                    }
                }
                else if (data.cost > -1)
                {
                    NGUITools.SetActive(WeaponStoreBuyOneObject, true);
                    NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
                    // The cash price is never discounted, so its off-price object is hidden.
                    NGUITools.SetActive(WeaponStoreBuyOneOffPriceObject, false);
                    NGUITools.SetActive(WeaponStoreEquipObject, false);
                    WeaponStoreOnePriceValueLabel.text = data.cost.ToString();
                    WeaponStoreBuyOneIconSprite.spriteName = "UI_Mainmenu_cash";
                }
                else if (data.cost2 > 0)
                {
                    NGUITools.SetActive(WeaponStoreBuyOneObject, true);
                    NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
                    NGUITools.SetActive(WeaponStoreEquipObject, false);
                    WeaponStoreBuyOneIconSprite.spriteName = "UI_Mainmenu_Goldcoin";
                    if (data.discountAmount < 1)
                    {
                        NGUITools.SetActive(WeaponStoreBuyOneOffPriceObject, true);
                        WeaponStoreOnePriceValueLabel.text = Mathf.CeilToInt(data.cost2 * data.discountAmount).ToString();
                        WeaponStoreBuyOneOffPriceValueLabel.text = data.cost2.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(WeaponStoreBuyOneOffPriceObject, false);
                        WeaponStoreOnePriceValueLabel.text = data.cost2.ToString();
                    }
                }
                else
                {
                    // With no usable price only an error is logged. The unlock panel is hidden,
                    // but the buy panels keep whatever state earlier calls left.
                    Debug.LogError("All cost zero!!!!");
                }
            }
        }
        else
        {
            if (type == 0)
            {
                NGUITools.SetActive(WeaponStoreBuyOneObject, false);
                NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
                NGUITools.SetActive(WeaponStoreUnlockObject, false);
                NGUITools.SetActive(WeaponStoreUpgradeButtonObject, true);
                NGUITools.SetActive(WeaponStoreEquipObject, true);
                WeaponEquipLabel.text = "Equipp";
                WeaponEquipButton.isEnabled = true;
            }
            else if (type == 1)
            {
                NGUITools.SetActive(WeaponStoreBuyOneObject, false);
                NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
                NGUITools.SetActive(WeaponStoreUnlockObject, false);
                NGUITools.SetActive(WeaponStoreUpgradeButtonObject, true);
                NGUITools.SetActive(WeaponStoreEquipObject, true);
                WeaponEquipLabel.text = "Equipped";
                WeaponEquipButton.isEnabled = false;
            }

        }

        if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV)
        {
            NGUITools.SetActive(WeaponStoreEquipObject, false);
        }
    }

    /// <summary>
    /// Needs mWeaponTableData already set for this name. ShowWeaponInfo runs first because it sets
    /// GetWeaponEquipState, which the owned branch compares with the name to choose Equip or
    /// Equipped.
    /// </summary>
    public void ShowWeapon(string name)
    {
        currentSelectName = name;
        ShowWeaponInfo();
        if (PlayerDataManager.GetWeaponState(name) < 1)
        {
            UpdateLabelInfo(0, mWeaponTableData.CurrentData);
        }
        else
        {
            NGUITools.SetActive(WeaponStoreEquipObject, true);
            if (GetWeaponEquipState().Equals(name))
            {
                UpdateLabelInfo(1, null);
            }
            else
            {
                UpdateLabelInfo(0, null);
            }
        }
    }

    /// <summary>
    /// If the model asset cannot be loaded yet, all action buttons are hidden, the old model
    /// destroyed and a download started. DownLoadFinish later restores the panels. If no asset is
    /// found, the download panel is hidden again and the buttons stay hidden. Otherwise the upgrade
    /// button is shown only for owned items, and the model is created at the rest pose.
    /// </summary>
    void LoadWeapon()
    {
        string weaponName = mWeaponTableData.CurrentData.weaponName;

        if (!SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(weaponName))
        {
            NGUITools.SetActive(WeaponStoreUpgradeButtonObject, false);
            NGUITools.SetActive(WeaponStoreShootButtonObject, false);
            NGUITools.SetActive(WeaponStoreBuyOneObject, false);
            NGUITools.SetActive(WeaponStoreBuyTwoObject, false);
            NGUITools.SetActive(WeaponStoreUnlockObject, false);
            NGUITools.SetActive(WeaponStoreEquipObject, false);
            SingletonUnity<UIShowWeaponModel>.Instance.DestroyWeapon();
            NGUITools.SetActive(WeaponDownloadingObject, true);
            currentDownloadAssetBase = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(weaponName);
            if (currentDownloadAssetBase == null)
            {
                NGUITools.SetActive(WeaponDownloadingObject, false);
                return;
            }

            // DownLoadFinish will receive the result, including failures and cancellations.
            currentDownloadAssetBase.DownLoad(null, DownLoadFinish, true);
            return;
        }
        if (PlayerDataManager.GetWeaponState(mWeaponTableData.CurrentData.tableName) < 1)
        {
            NGUITools.SetActive(WeaponStoreUpgradeButtonObject, false);
        }
        else
        {
            NGUITools.SetActive(WeaponStoreUpgradeButtonObject, true);
            if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV || mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.TVG)
            {
                WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.41f, -0.4333333f);
            }
            else
            {
                WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.1575f, -0.4333333f);
            }
        }
        NGUITools.SetActive(WeaponDownloadingObject, false);
        SingletonUnity<UIShowWeaponModel>.Instance.CreateWeapon(mWeaponTableData, weaponPosition, weaponAngel, 1.0f);
        StopLookWeapon();
    }

    /// <summary>
    /// Escape leaves inspection mode, like the back button. Download progress is refreshed every
    /// frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isShowWeaponState)
            {
                StopShowWeapon();
            }
        }
        UpdateDownLoadProgress();
    }

    /// <summary>
    /// Runs only while a download asset is known and its panel is active. Byte counts are divided
    /// by 1024 and shown with one decimal, so 51200 of 204800 displays "50.0KB / 200.0KB". The
    /// sprite fill follows Progress.
    /// </summary>
    void UpdateDownLoadProgress()
    {
        if (currentDownloadAssetBase != null && WeaponDownloadingObject.active)
        {
            sb.Length = 0;
            float currentSize = currentDownloadAssetBase.Size / 1024.0f;
            float currentProgressSize = currentDownloadAssetBase.ProgressSize / 1024.0f;
            sb.AppendFormat("{0:F1}KB / {1:F1}KB", currentProgressSize, currentSize);
            WeaponDownloadUIlabel.text = sb.ToString();
            WeaponDownloadTipsSprite.fillAmount = currentDownloadAssetBase.Progress;
        }
    }

    /// <summary>
    /// Retry handler for the download error dialog. It fetches the asset again for the current
    /// selection and restarts the download with the same callback.
    /// </summary>
    void YesClick(object type)
    {
        string weaponName = mWeaponTableData.CurrentData.weaponName;
        currentDownloadAssetBase = SingletonDontDestoryUnity<AssetManager>.Instance.GetAsset(weaponName);
        currentDownloadAssetBase.DownLoad(null, DownLoadFinish, true);
    }

    /// <summary>
    /// Results are ignored if the user has moved to another item or the screen is inactive. Without
    /// the name check, a late download could replace the current model.
    /// </summary>
    void DownLoadFinish(AssetBase assetBase)
    {
        if (assetBase.Name != mWeaponTableData.CurrentData.weaponName || this.gameObject == null || !gameObject.active)
        {
            return;
        }

        // On success, ShowWeapon is called to restore the buy, equip or unlock panels that
        // LoadWeapon hid while downloading.
        if (assetBase.ErroCode == DownLoadManager.ErrorCode.None)
        {
            SingletonUnity<UIShowWeaponModel>.Instance.CreateWeapon(mWeaponTableData, weaponPosition, weaponAngel, 1.0f);
            NGUITools.SetActive(WeaponDownloadingObject, false);
            ShowWeapon(currentSelectName);
            if (mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.ORV || mWeaponTableData.BaseData.weaponType == WeaponData.WeaponType.TVG)
            {
                WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.41f, -0.4333333f);
            }
            else
            {
                WeaponStoreUpgradeButtonObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.1575f, -0.4333333f);
            }
        }
        else
        {
            // A cancelled download is dropped silently. Any other error offers a retry through
            // YesClick.
            if (assetBase.ErroCode != DownLoadManager.ErrorCode.Canceled)
            {
                SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("YesOrNoDialog", YesClick, null, 0);
            }
        }
    }
}
