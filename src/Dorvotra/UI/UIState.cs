using System;

namespace Dorvotra.UI
{
    /// <summary>
    /// A screen state that UIManager moves between. Enable is false while a phase is still running,
    /// and preState is where Back returns to.
    /// </summary>
    public abstract class UIState
    {
        protected UIState preState;

        private bool enable = true;

        public UIState PreState
        {
            get { return preState; }
        }

        public bool Enable
        {
            get { return enable; }
            set { enable = value; }
        }

        public abstract string Key();

        public abstract void Enter(UIState state, Action onStart, Action onFinsih, params object[] objects);

        public abstract void Exit(UIState state, Action onStart, Action onFinsih, params object[] objects);

        public abstract void Resume(UIState state, Action onStart, Action onFinsih, params object[] objects);

        public abstract void Suspend(UIState state, Action onStart, Action onFinsih, params object[] objects);

        public virtual void Reset(bool isEnable)
        {
        }
    }
}
