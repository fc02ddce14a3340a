/*
 * Maps UIState's callback-based transitions onto four synchronous hooks. Each override runs
 * onStart, clears Enable, calls the matching abstract hook, sets Enable again and then runs the
 * finish callback. Because the hook returns before the finish callback fires, a UIManager switch
 * completes inside the same call. While a hook runs, UIManager refuses other switches because
 * Enable is false.
 */
using System;

namespace Dorvotra.UI
{
    public abstract class UINormalState : UIState
    {
        public abstract void Enter(UIState state, params object[] objects);

        public abstract void Exit(UIState state, params object[] objects);

        public abstract void Resume(UIState state, params object[] objects);

        public abstract void Suspend(UIState state, params object[] objects);

        public override void Enter(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            if (onStart != null)
            {
                onStart();
            }

            Enable = false;

            if (state != null)
            {
                // Skips the update when the previous state itself came from this one. Going A to B
                // and back to A leaves A's preState untouched instead of pointing A and B at each
                // other.
                if (state.PreState != this)
                {
                    preState = state;
                }
            }

            Enter(state, objects);

            Enable = true;

            if (onFinsih != null)
            {
                onFinsih();
            }
        }

        public override void Exit(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            if (onStart != null)
            {
                onStart();
            }

            Enable = false;

            Exit(state, objects);

            Enable = true;

            if (onFinsih != null)
            {
                onFinsih();
            }
        }

        public override void Resume(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            if (onStart != null)
            {
                onStart();
            }

            Enable = false;

            Resume(state, objects);

            Enable = true;

            if (onFinsih != null)
            {
                onFinsih();
            }
        }

        public override void Suspend(UIState state, Action onStart, Action onFinsih, params object[] objects)
        {
            if (onStart != null)
            {
                onStart();
            }

            Enable = false;

            Suspend(state, objects);

            Enable = true;

            if (onFinsih != null)
            {
                onFinsih();
            }
        }
    }
}
