/*
 * Abstract singleton that runs the UI as a state machine. Subclasses fill uiStateDict in Init, and
 * GoNext and BackState move currentState between UIState objects. GoNext asks the current state to
 * Exit and, in its finish callback, records the new state and calls Enter. BackState does the same
 * with Suspend and Resume. Open dialogs sit apart in DialogList, with the last one added on top,
 * and Back, wired to Escape in Update, deals with a dialog before it ever steps back a state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dorvotra.UI
{
    public abstract class UIManager : SingletonUnity<UIManager>
    {
        /// <summary>
        /// Set to currentState.Key() at each switch. UIObject.getCurrentStateName reads it, so
        /// during Enter it already names the incoming state.
        /// </summary>
        public string currStateName;

        public UIState currentState;
        /// <summary>
        /// Key-to-state lookup used by GetState. Init must fill it, because GetState calls
        /// TryGetValue on it directly.
        /// </summary>
        public Dictionary<string, UIState> uiStateDict;

        //当前对话框
        protected List<Dialog> DialogList = new List<Dialog>();

        GameObject ToastDialogObject;

        public abstract void Init();

        /// <summary>
        /// A dialog already in DialogList is left as it is, so a second open with other callbacks
        /// does nothing. CloseDialog is handed in as the dialog's first argument, and it is the
        /// only method here that removes from DialogList.
        /// </summary>
        public virtual void OpenDialog(string dialogName, Action<object> Yes, Action<object> No, params object[] objects)
        {
            Dialog newDialog = SingletonUnity<UIOjectManager>.Instance.FindComponent<Dialog>(dialogName);
            if (!DialogList.Contains(newDialog))
            {
                newDialog.OpenDialog(CloseDialog, Yes, No, objects);
                DialogList.Add(newDialog);
            }
        }

        public void OpenDialog(string dialogName)
        {
            OpenDialog(dialogName, null, null);
        }

        //弹出漂浮框 类似Toast
        public void Toast( string contents, float time)
        {
            // The ToastDialog prefab is loaded from Resources once and parented under the manager
            // with unit scale; later calls reuse the same object.
            if (ToastDialogObject == null)
            {
                ToastDialogObject = GameObject.Instantiate(Resources.Load("ToastDialog")) as GameObject;
                ToastDialogObject.transform.parent = this.transform;
                ToastDialogObject.transform.localScale = Vector3.one;                
            }

            ToastDialogObject.SetActiveRecursively(true);
            ToastDialog toastDialog = ToastDialogObject.GetComponent<ToastDialog>();
            if (toastDialog != null)
            {
                toastDialog.Init(contents, time);
            }
        }

        public bool IsHaveDialog()
        {
            return !(DialogList.Count == 0);
        }


        public virtual void CloseDialog(Dialog dialog)
        {
            if ((DialogList.Contains(dialog)) == true)
            {
                DialogList.Remove(dialog);
            }
        }

        /// <summary>
        /// Init runs right after the singleton setup in base.Awake, so the states exist before this
        /// object's first Update.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Init();
        }

        /// <summary>
        /// Returns null for an unknown key. The GoNext overloads then stop at their null check, so
        /// a wrong key does nothing.
        /// </summary>
        public virtual UIState GetState(string key)
        {
            UIState state = null;
            uiStateDict.TryGetValue(key, out state);
            return state;
        }

        public virtual void GoNext(string key, params object[] objects)
        {
            if (key.Equals("UIMoneyMenu"))
            {
                Debug.Log("+++ ui money menu");
            }
            if (key.Equals("UIGoldMenu"))
            {
                Debug.Log("+++ ui gold menu");
            }

            UIState state = GetState(key);
            GoNext(state, objects);
        }

        public virtual void GoNext(string key, bool isParallel, params object[] objects)
        {
            UIState state = GetState(key);
            GoNext(state, isParallel, objects);
        }

        public virtual void GoNext(UIState uiNextState, bool isParallel, params object[] objects)
        {
            GoNext(uiNextState, isParallel, null, null, null, null, objects);
        }

        public virtual void GoNext(UIState uiNextState, params object[] objects)
        {
            GoNext(uiNextState, false, null, null, null, null, objects);
        }

        /// <summary>
        /// With no dialog open, steps back to currentState.PreState using Suspend/Resume rather
        /// than Exit/Enter. With dialogs open, only the last one added is looked at, and it closes
        /// only if its type is SUGGEST, so other dialog types absorb the back press.
        /// </summary>
        public virtual void Back(params object[] objects)
        {
            if (DialogList.Count == 0)
            {
                if (currentState != null && currentState.PreState != null)
                {
                    BackState(currentState.PreState, false, objects);
                }
            }
            else
            {
                Dialog dialog = DialogList[DialogList.Count - 1];

                if (dialog.dialogType == Dialog.DialogType.SUGGEST)
                {
                    dialog.CloseDialog();
                }
            }      
        }

        public virtual void Update()
        {
             if (Input.GetKeyDown(KeyCode.Escape))
             {
                 // Escape is ignored while MainGuideManager reports a guide in progress.
                 if (MainGuideManager.Instance.isGuideIng == false)
                 {
                     Back();
                 }
             }
        }

        /// <summary>
        /// Same guards and switch order as the full GoNext, but it suspends and resumes with no
        /// extra callbacks.
        /// </summary>
        public virtual void BackState(UIState uiNextState, bool isParallel, params object[] objects)
        {
            if (uiNextState == currentState)
            {
                return;
            }

            if (uiNextState == null)
            {
                return;
            }

            if (!uiNextState.Enable)
            {
                return;
            }

            if (currentState != null)
            {
                if (!currentState.Enable)
                {
                    return;
                }
            }

            if (isParallel)
            {
                if (uiNextState != null)
                {
                    UIState pre = currentState;
                    currStateName = uiNextState.Key();
                    currentState = uiNextState;
                    uiNextState.Resume(pre, null, null, objects);
                }
            }
            else
            {
                if (currentState != null)
                {
                    currentState.Suspend(uiNextState, null, delegate()
                    {
                        if (uiNextState != null)
                        {
                            UIState pre = currentState;
                            currStateName = uiNextState.Key();
                            currentState = uiNextState;
                            uiNextState.Resume(pre, null, null, objects);
                        }
                    }, objects);
                }
                else
                {
                    if (uiNextState != null)
                    {
                        UIState pre = currentState;
                        currStateName = uiNextState.Key();
                        currentState = uiNextState;
                        uiNextState.Resume(pre, null, null, objects);
                    }
                }
            }
        }

        /// <summary>
        /// Sequential order, e.g. from A to B: onPreStart, A.Exit, onPreFinish, then currentState
        /// becomes B, then B.Enter(A) with onStart and onFinish. currentState changes only when A's
        /// Exit invokes its finish delegate.
        /// </summary>
        public virtual void GoNext(UIState uiNextState, bool isParallel, Action onPreStart, Action onPreFinish, Action onStart, Action onFinish, params object[] objects)
        {
            // Switching to the state that is already current does nothing, callbacks included.
            if (uiNextState == currentState)
            {
                return;
            }

            if (uiNextState == null)
            {
                return;
            }

            if (!uiNextState.Enable)
            {
                return;
            }

            // UINormalState clears Enable while its hook runs, so a switch requested from inside a
            // transition is dropped here.
            if (currentState != null)
            {
                if (!currentState.Enable)
                {
                    return;
                }
            }

            // Parallel mode skips Exit. The old state is never told to leave, yet it stops being
            // currentState and is passed to Enter as the previous state.
            if (isParallel)
            {
                if (uiNextState != null)
                {
                    UIState pre = currentState;
                    currStateName = uiNextState.Key();
                    currentState = uiNextState;
                    uiNextState.Enter(pre, onStart, onFinish, objects);
                }
            }
            else
            {
                if (currentState != null)
                {
                    currentState.Exit(uiNextState, onPreStart, delegate()
                        {
                            if (onPreFinish != null)
                            {
                                onPreFinish();
                            }
                            if (uiNextState != null)
                            {
                                UIState pre = currentState;
                                currStateName = uiNextState.Key();
                                currentState = uiNextState;
                                uiNextState.Enter(pre, onStart, onFinish, objects);
                            }
                        }
                    , objects);
                }
                else
                {
                    if (uiNextState != null)
                    {
                        UIState pre = currentState;
                        currStateName = uiNextState.Key();
                        currentState = uiNextState;
                        uiNextState.Enter(pre, onStart, onFinish, objects);
                    }
                }
            }
        }
    }
}
