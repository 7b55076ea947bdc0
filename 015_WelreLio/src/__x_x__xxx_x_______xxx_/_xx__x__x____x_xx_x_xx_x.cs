/*
 * Gathers pointer presses and releases in static events, recording each press position so the
 * release event can report both ends of a drag. A press can first clear the current selection when
 * it lands outside it. A helper decides whether a button event counts as a context-menu click.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public static class _xx__x__x____x_xx_x_xx_x
    {
        public static event EventHandler<PointerPressEventArgs> _x_xxxxx__xx___x_xxxx_xx;
        public static event EventHandler<_____x__x_x_xx_xxx__xx__> _xxxxxxxxxx__x_xxxx_;

        /// <summary>
        /// With `checkSelection` set and a selection active: if the first two items match the type
        /// pattern and the point misses both bounds, both are deselected and the press is raised.
        /// Otherwise, if the point misses the first item's bounds and its flag is set, a hit on any
        /// of its extra rectangles raises the press without deselecting. A miss deselects the item
        /// before falling through to the raise at the end.
        /// </summary>
        public static void __xx___xxx____xxx____x_x(Point position, bool checkSelection)
        {
            if (checkSelection && _xxxxxx_xx_x_xx_____x__x._xx_x__xxx_x_x_xx_x_xxx_)
            {
                List<_xxx_x_______xxx_x__> items = _xxxxxx_xx_x_xx_____x__x._x_____x_xx___xxx__x___x();
                _xxx_x_______xxx_x__ first, second;
                Rectangle bounds;
                if (items.Count >= 2)
                {
                    first = items[0];
                    second = items[1];
                    if (second is ___x_xx_xx_xxxx_xx__x_xx || second is __xxxx__x_xxxx__x_x_x_xx)
                    {
                        if (first is __xx_x_x_xxx_x___xxxx___)
                        {
                            bounds = first.____x___x__x_xxx_____;
                            if (!bounds.Contains(position))
                            {
                                bounds = second.____x___x__x_xxx_____;
                                if (!bounds.Contains(position))
                                {
                                    first.__xx_x_xxx_x___xx____xx(false);
                                    second.__xx_x_xxx_x___xx____xx(false);
                                    RaisePressed(position);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Also reached when the two-item pattern does not match, or when the point falls
                // inside either of those bounds.
                if (items.Count > 0)
                {
                    var item = items[0];
                    bounds = item.____x___x__x_xxx_____;
                    if (!bounds.Contains(position) && item._x_x__xxx_xxxx_xxx___x_x)
                    {
                        foreach (Rectangle rct in item.__x__x_xx_x_x_x___xxxx_)
                        {
                            if (rct.Contains(position))
                            {
                                RaisePressed(position);
                                return;
                            }
                        }

                        item.__xx_x_xxx_x___xx____xx(false);
                        // The follow-up call is made only when that static member is non-null.
                        if (___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_ is object)
                            ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_._xx_x__xx___x_x_xx___xxx();
                    }
                }
            }
            RaisePressed(position);
        }

        public static void _x_x__xx_xxxx__x_x_xx(Point position, bool checkSelection)
        {
            RaiseReleased(position);
        }

        /// <summary>
        /// -1 means no press has been recorded. `RaisePressed` sets these values and
        /// `RaiseReleased` reads and then resets them, so a release with no earlier press reports a
        /// start of (-1, -1).
        /// </summary>
        static double startX = -1;
        static double startY = -1;

        /// <summary>
        /// The start point is stored even when no handler is attached, so a later release still
        /// carries it.
        /// </summary>
        private static void RaisePressed(Point position)
        {
            startX = position.X;
            startY = position.Y;

            if (_x_xxxxx__xx___x_xxxx_xx is object)
            {
                var args = new PointerPressEventArgs(position.X, position.Y, 0);
                _x_xxxxx__xx___x_xxxx_xx(null, args);
            }
        }

        /// <summary>
        /// The reset runs whether or not a handler is attached, so each press start is used for at
        /// most one release.
        /// </summary>
        private static void RaiseReleased(Point position)
        {
            if (_xxxxxxxxxx__x_xxxx_ is object)
            {
                var args = new _____x__x_x_xx_xxx__xx__(position.X, position.Y, startX, startY, 0);
                _xxxxxxxxxx__x_xxxx_(null, args);
            }
            startX = -1;
            startY = -1;
        }

        /// <summary>
        /// A right click always counts. On Mac, a left click with Control held also counts, and
        /// every other button or combination returns false.
        /// </summary>
        public static bool __x_x_____xxxx__x_x_xxx_(Xwt.ButtonEventArgs args)
        {
            if (args.Button == PointerButton.Right)
                return true;
            if (global::WelreLio.Common.PlatformInfo.IsMac && args.Button == PointerButton.Left && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                return true;
            return false;
        }
    }
}
