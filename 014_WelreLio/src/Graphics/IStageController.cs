/*
 * Stage contract: callers get its GraphicsContext, feed it InteractionMoveResult moves, trigger
 * redraws, query animation and pending changes, and set a RedrawRequested callback.
 */
using System;
using WelreLio;
using WelreLio.Graphics.Images;
using WelreLio.Graphics;

namespace WelreLio.Graphics {
    public interface IStageController
    {
        GraphicsContext GetContext();
        Action RedrawRequested { get; set; }
        bool IsAnimating();
        void HandleMove(InteractionMoveResult move, bool immediate = false);
        void Redraw();
        void StopAnimation();
        bool HasPendingChanges();
    }
}
