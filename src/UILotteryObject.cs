/*
 * A prize-wheel screen with a free mode and a paid mode. Enter and Resume load the free-spin
 * count, and UpdateState shows either the free button or the paid button. A click on
 * "lottery_button_bk" reaches StartTurn. StartTurn charges for the spin, picks a weighted slot
 * into `index` and spins turnTableControl to that slot's sector. When the spin ends, TurnEnd shows
 * the reward, grants it through AddBouns and unlocks input. The shared fields `type` and `index`
 * carry the mode and the chosen slot between these calls. The three reward arrays are parallel, so
 * entry i of each describes slot i.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILotteryObject : UIObject {

    public TurnTableControl turnTableControl;

    public UILabel NextFreeTimesLabel;

    public GameObject FreeTurnObject;

    public GameObject NeedBuyTurnObject;

    public UILabel BuyConisLabel;

    public UIButton TurnButton;

    /// <summary>
    /// 0 while free spins remain and 1 when a spin costs UseCoinsTwo(10). UpdateState sets it, and
    /// StartTurn can also switch it to 1.
    /// </summary>
    private int type;

    /// <summary>
    /// Slot chosen in StartTurn and read later by TurnEnd and AddBouns once the wheel stops. The
    /// button stays disabled during a spin, so the value cannot change in between.
    /// </summary>
    private int index;

    public UIWidget[] PointLights;

    public ParticleSystem PlayParticlesSystem;

    public GameObject CenterContainer;

    private static Dictionary<string,int> tc;

    /// <summary>
    /// Slot i is also wheel sector i, because GetAngel multiplies by 60 degrees. Changing the slot
    /// count means changing all three arrays and that sector width together.
    /// </summary>
    private REWARDTYPE[] rewardType = { REWARDTYPE.MOENY, REWARDTYPE.GOLD, REWARDTYPE.ANESTHETIC, REWARDTYPE.COOLANT, REWARDTYPE.AUTOSHOT, REWARDTYPE.RELIVE};

    /// <summary>
    /// Amount granted per slot. For example, slot 0 gives 350 through AddCoinsOne.
    /// </summary>
    private int[] rewardInfo = { 350, 20, 1, 2, 1, 1, };

    /// <summary>
    /// Weights that sum to 100 and are matched against Random.Range(0, 100). For example, slot 1 is
    /// picked 5 times in 100.
    /// </summary>
    private int[] Prob = { 25, 5, 25, 25, 10, 10};

    /// <summary>
    /// Enter uses 0 and Resume uses 1 to slide in and show the top menu and fade. PreExit uses 2
    /// and PreSuspend uses 3 to slide out and hide them. Any other value does nothing.
    /// </summary>
    private void PlayAnim(int type) {
        switch (type) {
            case 0:
                CenterContainer.animation.Play("UICenterIn2");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 1:
                CenterContainer.animation.Play("UICenterIn");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(true);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(true);
                break;
            case 2:
                CenterContainer.animation.Play("UICenterOut");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
            case 3:
                CenterContainer.animation.Play("UICenterOut2");
                SingletonUnity<UITopMenuObject>.Instance.PlayAnim(false);
                SingletonUnity<BlackAnimFadeInOutControl>.Instance.PlayAnim(false);
                break;
        }
    }

    public override void Enter(Dorvotra.UI.UIState state, params object[] objects) {

        NGUITools.SetActive(gameObject, true);

        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(true);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(false);

        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);

        // The seed is whole seconds since startup, so a time of 12.7 gives seed 12.
        Random.seed = (int)Time.time;

        // Loads the free-spin count before UpdateState reads it through GetCurrentFreeTimes.
        PlayerDataManager.GetFreeDataTimes();
        UpdateState();

        PlayParticle(false);

        PlayAnim(0);

        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
    }

    /// <summary>
    /// Same steps as Enter except that the in-animation is variant 1.
    /// </summary>
    public override void Resume(Dorvotra.UI.UIState state, params object[] objects) {

        NGUITools.SetActive(gameObject, true);

        SingletonUnity<ShowCameraControl>.Instance.StartLookScence(false);
        SingletonUnity<ShowCameraControl>.Instance.BlurLookScene(true);
        SingletonUnity<ShowCameraControl>.Instance.SetWeaponStore(false);

        SetTopMenu(objects);
        SingletonUnity<UIEventHandler>.Instance.RegisterAction(OnDoAction);

        Random.seed = (int)Time.time;

        PlayerDataManager.GetFreeDataTimes();
        UpdateState();

        PlayParticle(false);

        PlayAnim(1);

        SingletonDontDestoryUnity<GameManger>.Instance.DisableFeatureView();
    }

    public override void PreExit(Dorvotra.UI.UIState state, params object[] objects) {
        PlayAnim(2);
    }

    public override void PreSuspend(Dorvotra.UI.UIState state, params object[] objects) {
        PlayAnim(3);
    }

    public override void Suspend(Dorvotra.UI.UIState state, params object[] objects) {

        NGUITools.SetActive(gameObject, false);
        // Unregisters so clicks no longer reach this screen while it is hidden.
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
    }

    public override void Exit(Dorvotra.UI.UIState state, params object[] objects) {

        NGUITools.SetActive(gameObject, false);
        SingletonUnity<UIEventHandler>.Instance.UnRegisterAction(OnDoAction);
    }

    private void PlayParticle(bool isEnable) {

        if (PlayParticlesSystem != null) {
            if (isEnable) {
                PlayParticlesSystem.Play();
            } else {
                PlayParticlesSystem.Stop();
            }
        }
    }

    /// <summary>
    /// Turning off only switches each tween to Once, so the current fade finishes and stops rather
    /// than cutting off. Turning on re-enables the tween, sets it to loop and restarts it from the
    /// beginning.
    /// </summary>
    private void PlayPointLight(bool isEnable) {
        if (!isEnable) {
            for (int i = 0; i < PointLights.Length; i++) {
                TweenAlpha tween = PointLights[i].gameObject.GetComponent<TweenAlpha>();
                tween.style = UITweener.Style.Once;
            }
        } else {
            for (int i = 0; i < PointLights.Length; i++) {
                TweenAlpha tween = PointLights[i].gameObject.GetComponent<TweenAlpha>();
                tween.enabled = true;
                tween.style = UITweener.Style.Loop;
                tween.ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// Paid mode shows a price of 10, which matches the UseCoinsTwo(10) charge in StartTurn.
    /// </summary>
    private void UpdateState() {

        if (PlayerDataManager.GetCurrentFreeTimes() > 0) {
            type = 0;
            NGUITools.SetActive(FreeTurnObject, true);
            NGUITools.SetActive(NeedBuyTurnObject, false);
        } else {
            NGUITools.SetActive(FreeTurnObject, false);
            NGUITools.SetActive(NeedBuyTurnObject, true);
            BuyConisLabel.text = 10.ToString();
            type = 1;
        }
    }

    /// <summary>
    /// Callback that turnTableControl runs when the spin ends. The reward is granted at once, not
    /// when the dialog's OK is pressed. It then undoes the locks that StartTurn set.
    /// </summary>
    private void TurnEnd() {
        //输出奖励
        SingletonUnity<Dorvotra.UI.UIManager>.Instance.OpenDialog("BounsDialog", ClickOk, null, 1, rewardType[index], rewardInfo[index]);
        TurnButton.isEnabled = true;
        AddBouns();
        getCurrentState().Enable = true;
        SingletonUnity<UITopMenuObject>.Instance.SetBackEnable(true);
        PlayPointLight(false);
        PlayParticle(false);
    }

    /// <summary>
    /// Runs after the reward dialog closes and refreshes the view, so it switches to paid mode once
    /// the free spins are used up.
    /// </summary>
    private void ClickOk(object t) {
        UpdateState();
    }

    /// <summary>
    /// Passes the chosen slot's amount to the PlayerDataManager adder for its type. A type with no
    /// case grants nothing.
    /// </summary>
    private void AddBouns() {
        switch (rewardType[index]) {
            case REWARDTYPE.ANESTHETIC:
                //增加鎮靜剂，没有回收处理，增加就OK了

                PlayerDataManager.AddDrink(rewardInfo[index]);
                break;
            case REWARDTYPE.MOENY:
                PlayerDataManager.AddCoinsOne(rewardInfo[index]);
                break;
            case REWARDTYPE.GOLD:
                PlayerDataManager.AddConisTwo(rewardInfo[index]);
                break;
            case REWARDTYPE.COOLANT:
                PlayerDataManager.AddBattery(rewardInfo[index]);
                break;
            case REWARDTYPE.RELIVE:
                PlayerDataManager.AddSummoner(rewardInfo[index]);
                break;
            case REWARDTYPE.HUNTINGPASS:
                PlayerDataManager.AddEnergy(rewardInfo[index]);
                break;
            case REWARDTYPE.AUTOSHOT:
                PlayerDataManager.AddAutoShot(rewardInfo[index]);
                break;
        }
    }

    /// <summary>
    /// Random.Range(5, 55) gives 5 to 54, which keeps the pointer inside the 60-degree sector. The
    /// 1800 adds five full turns, and subtracting the current angle makes the result a relative
    /// rotation. For example, index 2 with a roll of 30 gives 150; from a current angle of 40 the
    /// result is 1800 + 110 = 1910.
    /// </summary>
    private float GetAngel(int index) {

        float angel = index * 60 + Random.Range(5, 55);

        return 1800 + (angel - turnTableControl.CurrentAngel);
    }

    private void StartTurn() {

        // A negative result is treated as a shortfall. Its negation is passed to UIGoldMenu (for
        // example -6 becomes 6), and the method returns without spinning.
        if (type == 1) {
            int restCoins = PlayerDataManager.UseCoinsTwo(10);
            if (restCoins < 0) {
                GoNextState("UIGoldMenu", -restCoins);
                SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryBuyJumpEvent, "gold",
                    "lottery");
                return;
            }
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryLotteryEvent, GameManger.FlurryLotteryJoin, "TRUE");
        }
        else {
            SingletonDontDestoryUnity<GameManger>.Instance.FlurrySend(GameManger.FlurryLotteryEvent, GameManger.FlurryLotteryJoin, "FALSE");
            // Uses up one free spin. When none are left, it saves the count and switches to paid
            // mode before UpdateState next runs.
            PlayerDataManager.UseFreeTimes();
            if (PlayerDataManager.GetCurrentFreeTimes() < 1) {
                PlayerDataManager.SaveFreeDataTimes();
                type = 1;
            }
        }

        // Locks the button, the screen state and the back button before the spin so no second spin
        // or navigation can start. TurnEnd unlocks all three.
        index = getRandomIndex();
        TurnButton.isEnabled = false;
        getCurrentState().Enable = false;
        SingletonUnity<UITopMenuObject>.Instance.SetBackEnable(false);
        turnTableControl.StartTurn(GetAngel(index), 8f, TurnEnd);
        PlayPointLight(true);
        PlayParticle(true);
    }


    /// <summary>
    /// Subtracts each weight in turn until the roll falls below one. For example, a roll of 32 is
    /// not below 25 and leaves 7, which is not below 5 and leaves 2, which is below 25, so slot 2
    /// is chosen. If the roll passes every weight, the last slot is used.
    /// </summary>
    private int getRandomIndex() {
        int rd=Random.Range(0,100);
        int i = 0;
        for(i=0; i<Prob.Length; i++) {
            if(rd<Prob[i]) {
                break;
            }
            rd-=Prob[i];
        }
        if(i == Prob.Length){
            i--;
        }
        return i;
    }

    /// <summary>
    /// Ignores null events and starts a spin only for the object named "lottery_button_bk".
    /// </summary>
    public override void OnDoAction(Dorvotra.UI.UIEventType eventType, UIEvent uiEvent, string eventValue) {

        if (uiEvent == null)
            return;

        string name = uiEvent.gameObject.name;
        switch (name) {

            case "lottery_button_bk":
                StartTurn();
                break;
        }
    }



}
