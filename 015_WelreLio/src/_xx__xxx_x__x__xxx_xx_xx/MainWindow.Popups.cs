/*
 * Carries pointer press and release positions to subscribers and decides, on each press, whether
 * the click should first dismiss open popups. OnButtonPressed inspects the popup list and closes
 * popups the click falls outside of. It then raises Pressed exactly once on every path and stores
 * the press point in shared static fields. OnButtonReleased raises Released with that stored point
 * and then resets it, so each release pairs with the latest preceding press. IsContextClick folds
 * the platform conventions for secondary clicks into one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDex.src.ViewModels.Notifications;
using WelreLio.__x__xxxx__xxxxxx__x___;
using WelreLio.__x__xxxx__xxxxxx__x___._x_xx___x__x_xx_____xxx_;
using WelreLio.__x__xxxx__xxxxxx__x___.Notifications;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx_xx__x____xxxxxx_x_x.____x___xxxxx_x_xx_xxxx.ApplicationInfo;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    /// <summary>
    /// Plain mutable fields; Handled starts false so that subscribers can set it.
    /// </summary>
    public class PointerPressEventArgs : EventArgs
    {
        public double X;

        public double Y;

        public int Clicks;

        public bool Handled;

        public PointerPressEventArgs(double x, double y, int clicks)
        {
            X = x;
            Y = y;
            Clicks = clicks;
            Handled = false;
        }
    }

    /// <summary>
    /// Adds the point where the preceding press happened, so a handler can compare it with the
    /// release point; both are -1 when no press was recorded.
    /// </summary>
    public class PointerReleaseEventArgs : PointerPressEventArgs
    {
        public double PressX;

        public double PressY;

        public PointerReleaseEventArgs(double x, double y, double pressX, double pressY, int clicks) : base(x, y, clicks)
        {
            X = x;
            Y = y;
            PressX = pressX;
            PressY = pressY;
        }
    }

    public static class PopupPointerHandler
    {
        /// <summary>
        /// -1 means no press is recorded. RaisePressed sets these fields, and RaiseReleased resets
        /// them after notifying subscribers.
        /// </summary>
        private static double _pressX = -1.0;

        private static double _pressY = -1.0;

        public static event EventHandler<PointerPressEventArgs> Pressed;

        public static event EventHandler<PointerReleaseEventArgs> Released;

        /// <summary>
        /// Popup checks run only when the caller asks and the static flag is set; otherwise the
        /// press is raised straight away.
        /// </summary>
        public static void OnButtonPressed(Point position, bool checkPopups)
        {
            if (checkPopups && _xxx_xx__x________xxx.__xx__xx__x_x__x_____xx_)
            {
                List<ValviDex.src.ViewModels.Notifications._xx_x_xx_x_x_x__x_xxx_x_> popups = _xxx_xx__x________xxx._x_x___x_xxx___xx_x_x__();
                ValviDex.src.ViewModels.Notifications._xx_x_xx_x_x_x__x_xxx_x_ firstPopup;
                ValviDex.src.ViewModels.Notifications._xx_x_xx_x_x_x__x_xxx_x_ secondPopup;
                Rectangle rectangle;
                // Special case for a stacked pair: a first popup of one type with a second of
                // either of two other types. A click outside both dismiss rectangles closes both
                // popups at once.
                if (popups.Count >= 2)
                {
                    firstPopup = popups[0];
                    secondPopup = popups[1];
                    if (secondPopup is ValviDex.src.ViewModels.Notifications._____x__x__xxxx__x_xxxx || secondPopup is ValviDex.src.ViewModels.Notifications.___x_xx__x_x_xxx___x_)
                    {
                        if (firstPopup is ValviDex.src.ViewModels.Notifications.____xx_____x_x____x_xx_)
                        {
                            rectangle = firstPopup.DismissOutsideThisRect;
                            if (!rectangle.Contains(position))
                            {
                                rectangle = secondPopup.DismissOutsideThisRect;
                                if (!rectangle.Contains(position))
                                {
                                    firstPopup.ClosePopup(false);
                                    secondPopup.ClosePopup(false);
                                    RaisePressed(position);
                                    return;
                                }
                            }
                        }
                    }
                }
                // The general case is also reached when the pair test does not close both popups,
                // and it looks only at the top popup. Example: a click outside the first popup but
                // inside the second falls through to here. If the first popup can close and no
                // keep rectangle contains the point, only the first popup is closed.
                if (popups.Count > 0)
                {
                    ValviDex.src.ViewModels.Notifications._xx_x_xx_x_x_x__x_xxx_x_ topPopup = popups[0];
                    rectangle = topPopup.DismissOutsideThisRect;
                    // A popup whose CanClose is false is never dismissed by an outside click.
                    if (!rectangle.Contains(position) && topPopup.CanClose)
                    {
                        // A click inside any keep rectangle is still passed on as a press, but the
                        // popup stays open.
                        foreach (Rectangle keepRect in topPopup.DoNotDismissInsideRects)
                        {
                            if (keepRect.Contains(position))
                            {
                                RaisePressed(position);
                                return;
                            }
                        }
                        topPopup.ClosePopup(false);
                        // After the popup closes, a follow-up method runs on a static object only
                        // when that object is present.
                        if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null)
                        {
                            _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x___________xx();
                        }
                    }
                }
            }
            RaisePressed(position);
        }

        /// <summary>
        /// checkPopups is not used; a release never closes popups.
        /// </summary>
        public static void OnButtonReleased(Point position, bool checkPopups)
        {
            RaiseReleased(position);
        }

        private static void RaisePressed(Point position)
        {
            _pressX = position.X;
            _pressY = position.Y;
            if (Pressed != null)
            {
                // Events are raised with a null sender and a click count of zero.
                PointerPressEventArgs args = new PointerPressEventArgs(position.X, position.Y, 0);
                Pressed(null, args);
            }
        }

        /// <summary>
        /// The stored press point is reset even when nobody is subscribed, so a later release with
        /// no new press reports -1, -1.
        /// </summary>
        private static void RaiseReleased(Point position)
        {
            if (Released != null)
            {
                PointerReleaseEventArgs args = new PointerReleaseEventArgs(position.X, position.Y, _pressX, _pressY, 0);
                Released(null, args);
            }
            _pressX = -1.0;
            _pressY = -1.0;
        }

        /// <summary>
        /// The right button always counts as a context click. On macOS a left click with Control
        /// held also counts, matching that platform's secondary-click convention.
        /// </summary>
        public static bool IsContextClick(ButtonEventArgs args)
        {
            if (args.Button == PointerButton.Right)
            {
                return true;
            }
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && args.Button == PointerButton.Left && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }
            return false;
        }
    }
}
