/*
 * Turns invalidation into deferred rendering. Invalidate marks the controller dirty, notifies
 * OnInvalidated and calls RequestRender, and a later Update calls Render only while that mark is
 * set.
 */
using System;
using WelreLio.Graphics;

namespace WelreLio.Stages {
    public abstract class StageControllerBase : IStageController {
        private bool invalidated;
        private bool resetPending;
        protected readonly Stage stage;

        public Stage GetStage() {
            return stage;
        }

        public Action OnInvalidated {
            get;
            set;
        }

        public bool IsBusy() {
            return false;
        }

        public StageControllerBase(Stage stage)
        {
            this.stage = stage;
        }

        public void HandleInput(StageInputEvent inputEvent, bool handled) {
        }

        public void Invalidate() {
            invalidated = true;
            OnInvalidated?.Invoke();
            RequestRender();
        }

        public abstract void Render();

        public abstract void RequestRender();

        private void PerformUpdate() {
            // A pending reset consumes one Update: it sets FontSize to 12 and returns with
            // invalidated still true, so the following Update renders.
            if (resetPending) {
                stage.FontSize = 12f;
                resetPending = false;
                return;
            }
            Render();
            // The flag is cleared only after Render returns, so a Render that throws leaves the
            // controller dirty for the next Update.
            invalidated = false;
        }

        public void Update() {
            if (invalidated) {
                PerformUpdate();
            }
        }

    }
}
