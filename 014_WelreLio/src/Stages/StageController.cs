/*
 * Base class for stages that redraw only after being invalidated. Invalidate raises a flag, fires
 * the Invalidated callback, then calls the subclass hook, and each later Update renders once if
 * the flag is still set.
 */
using CoreFx.System.Drawing;
using System.Diagnostics.CodeAnalysis;
using WelreLio.Graphics;
using WelreLio.Common;
using WelreLio.Common.IO;

namespace WelreLio.Stages
{
    public abstract class StageController : IStageController
    {
        private bool _isInvalidated, _pendingReset;
        protected readonly StageView _view;
        public abstract void Render();
        public abstract void OnInvalidated();
        public StageView GetView()
        {
            return _view;
        }
        public System.Action Invalidated { get; set; }
        public bool IsAnimating()
        {
            return false;
        }
        public StageController(StageView view)
        {
            _view = view;
        }
        public void SetItem(StageItem item, bool refresh)
        {
        }
        public void Invalidate()
        {
            // The flag is raised before the callback runs, so a handler that calls Update straight
            // away gets a render.
            _isInvalidated = true;
            Invalidated?.Invoke();
            OnInvalidated();
        }
        private void RenderFrame()
        {
            // A pending reset uses up this frame without rendering and leaves _isInvalidated set,
            // so the following Update renders.
            if (_pendingReset)
            {
                _view.FontSize = 12f;
                _pendingReset = false;
                return;
            }
            Render();
            _isInvalidated = false;
        }
        public void Update()
        {
            if (_isInvalidated)
            {
                RenderFrame();
            }
        }
    }
}
