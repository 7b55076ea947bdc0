/*
 * Base for stage controllers that defers rendering. Invalidate only marks the stage dirty and
 * notifies listeners. The next Tick performs the render and clears the mark, so several
 * invalidations between ticks cause a single Render.
 */
using System;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Data;
using static WelreLio.Data.Storage.StoragePaths;
using static WelreLio.Data.Definitions;

namespace WelreLio.Stages
{
    public abstract class StageControllerBase : IStageController
    {
        private bool _invalidated, _zoomReset;

        protected readonly StageState State;

        public StageControllerBase(StageState state)
        {
            State = state;
        }

        public abstract void Render();
        public abstract void OnInvalidated();

        public StageState GetState()
        {
            return State;
        }

        public Action InvalidatedCallback { get; set; }
        public bool IsAnimating() { return false; }

        public void SelectItem(StageItem item, bool append)
        {

        }

        public void Invalidate()
        {
            _invalidated = true;
            // The external callback runs before the subclass hook OnInvalidated.
            InvalidatedCallback?.Invoke();
            OnInvalidated();
        }

        private void ApplyUpdate()
        {
            // A pending zoom reset uses a whole tick: it sets the scale and leaves _invalidated
            // true, so Render runs on the following tick.
            if (_zoomReset)
            {
                State.Scale = 12;

                _zoomReset = false;
            }
            else
            {
                Render();

                _invalidated = false;
            }
        }

        public void Tick()
        {
            if (_invalidated)
            {
                ApplyUpdate();
            }
        }
    }
}
