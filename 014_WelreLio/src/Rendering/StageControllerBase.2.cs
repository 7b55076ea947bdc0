/*
 * Base for stage controllers that defers drawing: Invalidate only marks a redraw as pending and
 * notifies listeners, and the next Update performs at most one Redraw, so several invalidations
 * between updates collapse into one.
 */
using System;
using WelreLio.Graphics;

// ReSharper disable once CheckNamespace
namespace WelreLio.Rendering {
    public abstract class StageControllerBase : IStageController {
        public StageControllerBase(StageView view) {
            _view = view;
        }

        protected readonly StageView _view;
        private Boolean _needsRedraw;
        private Boolean _needsReset;
        public abstract void Redraw();
        public abstract void OnInvalidated();

        public System.Action Invalidated {
            get;
            set;
        }

        public StageView GetView() {
            return _view;
        }

        public Boolean IsReady() {
            return false;
        }

        public void RestoreState(StageState state, Boolean animated) {
        }

        public void Invalidate() {
            // The flag is set before the callbacks run, so a handler that calls Update already
            // sees the pending redraw.
            _needsRedraw = true;
            Invalidated?.Invoke();
            this.OnInvalidated();
        }

        private void ProcessPending() {
            // A pending reset takes priority: it sets the font size and leaves _needsRedraw set,
            // so the redraw happens on the following Update.
            if (_needsReset) {
                this._view.FontSize = 12F;
                _needsReset = false;
            } else {
                Redraw();
                _needsRedraw = false;
            }
        }

        public void Update() {
            if (_needsRedraw) {
                this.ProcessPending();
            }
        }
    }
}
