/*
 * Base for stage controllers that redraw only when needed. Invalidate marks the stage dirty and
 * sends notifications, and Update calls the subclass Redraw only while that mark is set.
 */
using System;
using WelreLio.Rendering;

namespace WelreLio.Stages
{
    public abstract class StageControllerBase : IStageController
    {
        private bool _needsRedraw;

        protected readonly RenderSurface Surface;

        public abstract void Redraw();

        public abstract void OnInvalidated();

        public RenderSurface GetSurface()
        {
            return Surface;
        }

        public Action Invalidated { get; set; }

        public bool IsAnimating()
        {
            return false;
        }

        public StageControllerBase(RenderSurface surface)
        {
            Surface = surface;
        }

        public void HandleInput(StageInputEvent inputEvent, bool isRepeat)
        {
        }

        public void Invalidate()
        {
            _needsRedraw = true;
            Invalidated?.Invoke();
            // The Invalidated callback runs before the subclass hook. Both run on every call, even
            // when the stage is already dirty.
            OnInvalidated();
        }

        private void PerformRedraw()
        {
            Redraw();
            // The flag is cleared after Redraw returns, so an Invalidate raised during Redraw is
            // absorbed by this pass.
            _needsRedraw = false;
        }

        public void Update()
        {
            if (_needsRedraw)
            {
                PerformRedraw();
            }
        }
    }
}
