/*
 * Static hub for screen pointer presses and releases. HandleButtonPressed may first close open
 * popups when the press lands outside them, then raises PointerPressed. HandleButtonReleased
 * raises PointerReleased. The press position is held in static fields between the two calls so the
 * release event can report where the drag started. IsContextClick decides whether a button event
 * counts as a context click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x______xxxx_x_x__x_xx_.______x_x__x_x_x_;
using WelreLio._xx_x___________xxx__x_x.___xxx__x__x_;

using Xwt;
using Xwt.Drawing;

using WelreLio;
using WelreLio._______xxxxxxxx____xxxx_._xx_____xxxx___x_x___x;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public static class PointerTracker
    {
        public static event EventHandler<ScreenPointEventArgs> PointerPressed = null;
        public static event EventHandler<ScreenDragEventArgs> PointerReleased = null;

        public static void HandleButtonPressed(Point location, bool closePopups)
        {
            if (closePopups && _x__xxxx_x_____x__x_x_x_._xx_x_x__x_x_xxxxxx____)
            {
                // popups[0] is handled as the top popup and popups[1] as the one beneath it.
                List<_xxx___x__x_xxx_xx_xx___> popups = _x__xxxx_x_____x__x_x_x_._x____xxx___x_xxx__xxx__();
                if (popups.Count >= 2)
                {
                    _xxx___x__x_xxx_xx_xx___ topPopup = popups[0];
                    _xxx___x__x_xxx_xx_xx___ nextPopup = popups[1];
                    // Special case: when the two popups have these types and the press falls
                    // outside both rectangles, both are closed. In any other case control drops
                    // through to the single-popup rule below.
                    if (nextPopup is _x_x__x____x__xx____x_ || nextPopup is ___x_xxxx_x_xxx_x_xx_x)
                    {
                        if (topPopup is ___xx_x_x_x____x__xx_x_x)
                        {
                            Rectangle bounds = topPopup.DismissOutsideThisRect;
                            if (!bounds.Contains(location))
                            {
                                bounds = nextPopup.DismissOutsideThisRect;
                                if (!bounds.Contains(location))
                                {
                                    // Popups are closed before RaisePressed, so PointerPressed
                                    // handlers already see them gone.
                                    topPopup.ClosePopup(false);
                                    nextPopup.ClosePopup(false);
                                    RaisePressed(location);
                                    return;
                                }
                            }
                        }
                    }
                }
                if (popups.Count > 0)
                {
                    _xxx___x__x_xxx_xx_xx___ topPopup = popups[0];
                    Rectangle bounds = topPopup.DismissOutsideThisRect;
                    // A popup whose CanClose is false stays open wherever the press lands.
                    if (!bounds.Contains(location) && topPopup.CanClose)
                    {
                        // A press inside any of these rectangles keeps the popup open but still
                        // raises PointerPressed.
                        foreach (Rectangle keepOpenRect in topPopup.DoNotDismissInsideRects)
                        {
                            if (keepOpenRect.Contains(location))
                            {
                                RaisePressed(location);
                                return;
                            }
                        }
                        topPopup.ClosePopup(false);
                        if (______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x != null)
                        {
                            ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x._xx__xxxx__x_x_xx_x_xx_();
                        }
                    }
                }
            }
            RaisePressed(location);
        }

        /// <summary>
        /// closePopups plays no part on release; only the event is raised.
        /// </summary>
        public static void HandleButtonReleased(Point location, bool closePopups)
        {
            RaiseReleased(location);
        }

        /// <summary>
        /// -1 marks that no press is recorded, so a release without an earlier press reports a
        /// start of (-1, -1).
        /// </summary>
        private static double pressX = -1;
        private static double pressY = -1;

        private static void RaisePressed(Point location)
        {
            pressX = location.X;
            pressY = location.Y;

            if (PointerPressed != null)
            {
                // Index is always 0 and the sender is null.
                ScreenPointEventArgs args = new ScreenPointEventArgs(location.X, location.Y, 0);
                PointerPressed(null, args);
            }
        }

        private static void RaiseReleased(Point location)
        {
            if (PointerReleased != null)
            {
                // Example: a press at (10, 20) and then a release at (50, 60) yield X=50, Y=60,
                // StartX=10, StartY=20. The stored start is reset to -1 afterwards.
                ScreenDragEventArgs args = new ScreenDragEventArgs(
                    location.X, location.Y, pressX, pressY, 0);
                PointerReleased(null, args);
            }
            pressX = -1;
            pressY = -1;
        }

        /// <summary>
        /// The right button always counts. A left click with Control held counts only while the
        /// flag is set.
        /// </summary>
        public static bool IsContextClick(ButtonEventArgs e)
        {
            if (e.Button == PointerButton.Right)
            {
                return true;
            }

            if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x && e.Button == PointerButton.Left
                && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }

            return false;
        }
    }
}
