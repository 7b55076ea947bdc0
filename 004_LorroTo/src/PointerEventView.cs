/*
 * Wraps an AppKit view that turns mouse presses, releases, drags and moves into calls to one
 * callback given at construction, passing an action kind, X, Y and a button. The position comes
 * from Desktop.MouseLocation when the handler runs, not from the event. No handler reads the
 * callback's bool result.
 */
using System;
using AppKit;
using WelreLio.StageContracts;
using Xwt;
using PointerAction = WelreLio.Design.EmbeddedMouseEventType;

namespace LorroTo
{
    public class PointerEventView : NSView
    {
        /// <summary>
        /// Takes action, X, Y and button, in that order.
        /// </summary>
        private readonly Func<PointerAction, double, double, PointerButton, bool> pointerCallback;

        public PointerEventView(Func<PointerAction, double, double, PointerButton, bool> callback)
        {
            pointerCallback = callback;
        }

        #region NSView

        /// <summary>
        /// Returning false keeps a press inside this view from starting a window drag.
        /// </summary>
        public override bool MouseDownCanMoveWindow => false;

        public override void MouseDown(NSEvent theEvent)
        {
            var location = Desktop.MouseLocation;
            // Button number 0 maps to Left; any other number, such as 2 for a middle button, maps
            // to Right.
            var button = theEvent.ButtonNumber == 0 ? PointerButton.Left : PointerButton.Right;
            pointerCallback(PointerAction.ButtonPressed, location.X, location.Y, button);
        }

        public override void MouseUp(NSEvent theEvent)
        {
            var button = theEvent.ButtonNumber == 0 ? PointerButton.Left : PointerButton.Right;
            var location= Desktop.MouseLocation;
            pointerCallback(PointerAction.ButtonReleased, location.X, location.Y, button);
        }

        public override void MouseDragged(NSEvent theEvent)
        {
            var location = Desktop.MouseLocation;
            // Moves carry default(PointerButton) because no button is read from the event.
            pointerCallback(PointerAction.Moved, location.X, location.Y, default(PointerButton));
        }

        public override void MouseMoved(NSEvent theEvent)
        {
            var location = Desktop.MouseLocation;
            pointerCallback(PointerAction.Moved, location.X, location.Y, default(PointerButton));
        }

        /// <summary>
        /// Returning true lets the first click on an inactive window reach MouseDown as well as
        /// activating the window.
        /// </summary>
        public override bool AcceptsFirstMouse(NSEvent theEvent)
        {
            return true;
        }

        #endregion
    }
}
