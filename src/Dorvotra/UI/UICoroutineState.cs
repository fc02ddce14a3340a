using System;
using System.Collections;

namespace Dorvotra.UI
{
    /// <summary>
    /// State whose phases run as coroutines on the UI manager; Enable stays false until the phase
    /// ends, then onFinish runs.
    /// </summary>
    public abstract class UICoroutineState : UIState
    {
        /// <summary>
        /// Length of the out animation, waited for before a screen is hidden.
        /// </summary>
        protected float animTime = 0.3f;

        public abstract IEnumerator Enter(UIState state, params object[] objects);

        public abstract IEnumerator Exit(UIState state, params object[] objects);

        public abstract IEnumerator Resume(UIState state, params object[] objects);

        public abstract IEnumerator Suspend(UIState state, params object[] objects);

        public override void Enter(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            // Same rule as UINormalState: two states don't become each other's back target.
            if (state != null && state.PreState != this)
            {
                preState = state;
            }
            Run(Enter(state, objects), onStart, onFinsih);
        }

        public override void Exit(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            Run(Exit(state, objects), onStart, onFinsih);
        }

        public override void Resume(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            Run(Resume(state, objects), onStart, onFinsih);
        }

        public override void Suspend(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            Run(Suspend(state, objects), onStart, onFinsih);
        }

        private void Run(IEnumerator phase, Action onStart, Action onFinsih)
        {
            if (onStart != null)
            {
                onStart();
            }
            Enable = false;
            SingletonUnity<UIManager>.Instance.StartCoroutine(Finish(SingletonUnity<UIManager>.Instance.StartCoroutine(phase), onFinsih));
        }

        private IEnumerator Finish(UnityEngine.Coroutine phase, Action onFinsih)
        {
            yield return phase;
            Enable = true;
            if (onFinsih != null)
            {
                onFinsih();
            }
        }
    }
}
