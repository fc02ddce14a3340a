/*
 * UI manager for the menu scene. Init registers every menu state by name. Awake shows the loading
 * state, begins an additive load of a day or night backdrop scene and starts MyStart. MyStart
 * waits for that load and for GameManger's wait time, then moves to GameManger's stored state.
 * Back handles back navigation, and Update opens a weapon-upgrade dialog whenever a pending timer
 * has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMainMenuManager : Dorvotra.UI.UIManager {

    public GameObject BlackMaskObject;

    AsyncOperation async;
	
	/// <summary>
	/// GoNext and GetState look states up by these keys. Dictionary.Add throws if a key appears
	/// twice.
	/// </summary>
	public override void Init() {

		uiStateDict=new Dictionary<string, Dorvotra.UI.UIState>();
		uiStateDict.Add("UIMainMenu",new UIMainState());
		uiStateDict.Add("UIMainMission",new UIMainmissionState());
		uiStateDict.Add("UIChosseWeapon",new UIChosseWeaponState());
        uiStateDict.Add("UIEquipitemRequest", new UIEquipitemRequestState());
		uiStateDict.Add("UIDailyBouns",new UIDailyBounsState());
		uiStateDict.Add("UILottery",new UILotteryState());
		uiStateDict.Add("UIGoldMenu",new UIGoldMenuState());
		uiStateDict.Add("UIMoneyMenu",new UIMoneyMenuState());
		uiStateDict.Add("UISetting",new UISettingState());
		uiStateDict.Add("UIStore",new UIStoreState());
		uiStateDict.Add("UIStoreIndexMenu",new UIStoreIndexMenuState());
		uiStateDict.Add("UIWeaponUpgrade",new UIWeaponUpgradeState());
		uiStateDict.Add("UIAchievement", new UIAchievementMenuState());
        uiStateDict.Add("UIShootObject", new UIShootState());
        uiStateDict.Add("UILoading", new UILoadingState());
        uiStateDict.Add("UISpecialStore", new UISpecialStoreState());
        uiStateDict.Add("UISpecialMenu", new UISpecialMenuState());

     
	}

    #region pushsdk

    /// <summary>
    /// Subscribed in MyStart. Opens BuyItemObject for the first package whose name equals item, and
    /// does nothing if none matches.
    /// </summary>
    private void OnPuscaseSuccess(string item) {
        List<PackageData> packageList=DataManager.GetPackageDataList();
            for(int i=0;i<packageList.Count;i++){
                if(packageList[i].packageName==item){
                    OpenDialog("BuyItemObject", null, null, packageList[i]);
                    break;
                }
            }
       
    }

    #endregion

     /// <summary>
     /// Static, so it stays set across scene loads and the log and full-screen ad run only on the
     /// first Awake.
     /// </summary>
     public static bool isFirst=false;
    protected override void Awake() {

        if(!isFirst){
            Debug.Log("+++ UIMainMenuManager awake");
        isFirst=true;
        Adunion4Unity.Instance.ShowFullScreenAd("10");
        }

        base.Awake();

        // The loading state is shown first so it stays up while the backdrop scene loads and
        // MyStart waits.
        GoNext("UILoading");
		LoadScene();

        StartCoroutine(MyStart());
       
    }
    float endTime;

    /// <summary>
    /// Stores the load operation in async so MyStart can wait on it.
    /// </summary>
    private void LoadAddScene(string name) {

        if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(name)) {
            SingletonDontDestoryUnity<AssetManager>.Instance.LoadAsset(name);
        }

        async = Application.LoadLevelAdditiveAsync(name);
    }

    /// <summary>
    /// Below level1 nothing loads and async stays unset. Hours strictly between 7 and 19 pick the
    /// day scene, so 7:30 (7.5) is day and exactly 19:00 is night. If the region's scene cannot be
    /// loaded, the first region in the list is used instead.
    /// </summary>
    private void LoadScene() {

        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() < PerformanceManager.PerformanceLevel.level1) {
            return;
        }

        RegionData regionData = DataManager.GetRegionData(PlayerDataManager.GetCurrentRegionName());
        System.TimeSpan time = System.DateTime.Now.TimeOfDay;
        if (time.TotalHours > 7 && time.TotalHours < 19) {

            if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(regionData.dayShowScenceName)) {
                LoadAddScene(regionData.dayShowScenceName);

            } else {
                RegionData tempRegionData = DataManager.GetRegionData(DataManager.GetRegionDataList()[0].RegionName);
                LoadAddScene(tempRegionData.dayShowScenceName);
            }
        } else {

            if (SingletonDontDestoryUnity<AssetManager>.Instance.IsCanLoadAsset(regionData.nightShowScenceName)) {
                LoadAddScene(regionData.nightShowScenceName);


            } else {
                RegionData tempRegionData = DataManager.GetRegionData(DataManager.GetRegionDataList()[0].RegionName);
                LoadAddScene(tempRegionData.nightShowScenceName);
            }
        }
    }

	/// <summary>
	/// With dialogs open, only the top dialog is closed, and only if it is of type SUGGEST.
	/// Otherwise the previous state is restored unless it was the loading state. The main state
	/// instead asks to close the app. The fixed fallbacks send the store and weapon upgrade to
	/// UIChosseWeapon with the current level data, the mission screen to the main menu and weapon
	/// choice to the mission screen.
	/// </summary>
	public override void Back(params object[] objects)
	{
		if (DialogList.Count == 0) {
			if (currentState != null && currentState.PreState != null && !(currentState.PreState is UILoadingState)) {
                if (currentState is UIMainState) {
                    SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("UICloseDialog");
                    return;
                }
				BackState(currentState.PreState, false, objects);

			} else if (currentState != null) {
				if (currentState is UIStoreState) {
					LevelData levelData=SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager.CurrentLevelData;
					BackState(GetState("UIChosseWeapon"), false, levelData);
				

				} else if(currentState is UIWeaponUpgradeState) {
					LevelData levelData=SingletonDontDestoryUnity<GameManger>.Instance.MyLevelManager.CurrentLevelData;
					BackState(GetState("UIChosseWeapon"), false, levelData);



				} else if (currentState is UIMainmissionState) {
					BackState(GetState("UIMainMenu"), false, objects);


				} else if (currentState is UIChosseWeaponState) {
					BackState(GetState("UIMainMission"), false, objects);
					
				} else if (currentState is UIMainState) {
                    SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("UICloseDialog");
				}
			}
			
		}else {
			Dialog dialog=DialogList[DialogList.Count-1];
			if(dialog.dialogType==Dialog.DialogType.SUGGEST){
				dialog.CloseDialog();
			}
		}
	}

    IEnumerator MyStart() {


        // Waiting one frame lets Awake's setup finish before the loading view is hidden.
        yield return null;
        GameManger gameManger = SingletonDontDestoryUnity<GameManger>.Instance;
        SingletonDontDestoryUnity<GameManger>.Instance.HideFakeLoading();
        if (Singleton<PerformanceManager>.Instance.GetCurrentPerFormanceLevel() != PerformanceManager.PerformanceLevel.level0) {
            // Level0 skips this wait, since LoadScene started no load below level1.
            yield return async;
            yield return null;
        }

        endTime = SingletonDontDestoryUnity<GameManger>.Instance.WaitTime();
        if (endTime > 0) {
            yield return new WaitForSeconds(endTime);
        }  



        // Passes the stored parameters to GoNext only when a list exists.
        if (gameManger.parameterList != null) {
            GoNext(gameManger.CurrentStateStr, gameManger.parameterList.ToArray());
        } else {
            GoNext(gameManger.CurrentStateStr);
        }

        SingletonDontDestoryUnity<AudioManager>.Instance.PlayMusic(AudioManager.MenuMusic, true, 1.0f);
        SingletonDontDestoryUnity<GameManger>.Instance.onPurcasePackageSuccess += OnPuscaseSuccess;
        // Keeps the upgrade dialog from opening within the first second of the menu.
        waitOpenDialogTime = Time.realtimeSinceStartup + 1;
    }

    /// <summary>
    /// Builds the current weapon's model at the origin and then hides it.
    /// </summary>
    private void PreLoadWeapon() {
        WeaponTableData weaponData = DataManager.GetWeaponTableData(PlayerDataManager.GetCurrentUseWeapon());
        SingletonUnity<UIShowWeaponModel>.Instance.OnlyCreateWeapon(weaponData, Vector3.zero, Vector3.zero, 1.0f);
        SingletonUnity<UIShowWeaponModel>.Instance.SetWeaponActive(false);
    }


    protected override void OnDestroy() {
        if (SingletonDontDestoryUnity<GameManger>.Exists) {
            // Unsubscribes so the persistent GameManger stops calling into this destroyed manager.
            SingletonDontDestoryUnity<GameManger>.Instance.onPurcasePackageSuccess -= OnPuscaseSuccess;
        }
        base.OnDestroy();
    }

    public override void Update() {
        base.Update();
        updateImportTimeArrive();
    }

    float waitOpenDialogTime=0;
    ImportUpdateManager.UpdateWeaponInfo currentInfo;
    void updateImportTimeArrive() {
        // The && chain short-circuits, so UpdateWaitTimeOk runs only after the dialog and time
        // checks pass. It fills currentInfo, which UpdateWeaponWaitTimeOk reads later.
        if(!IsHaveDialog() && waitOpenDialogTime-Time.realtimeSinceStartup<0 && 
            Singleton<ImportUpdateManager>.Instance.UpdateWaitTimeOk(out currentInfo) && currentState.Enable && !(currentState is UIShootState) && !MainGuideManager.Instance.isGuideIng && !(currentState is UILoadingState)) {
            OpenDialog("ImportArrives", UpdateWeaponWaitTimeOk, null ,currentInfo);
        }
    }
    
    /// <summary>
    /// Removes the finished entry and reads the upgrade level at Index from the weapon's packed
    /// long state. It writes that level plus one, so level 2 becomes 3, and saves it. The next
    /// check is then held off for 2.5 seconds.
    /// </summary>
    public void UpdateWeaponWaitTimeOk(object type) {
        Singleton<ImportUpdateManager>.Instance.DeletaWeaponInfo(currentInfo);
        long state=PlayerDataManager.GetWeaponState(currentInfo.TableName);
        int select=PlayerDataManager.GetUpgrade(state,currentInfo.Index);
        long state2=PlayerDataManager.SetUpgrade(state, currentInfo.Index, select+1);
        PlayerDataManager.SaveWeaponState(currentInfo.TableName, state2);

        waitOpenDialogTime = Time.realtimeSinceStartup + 2.5f;
    }

    

}
