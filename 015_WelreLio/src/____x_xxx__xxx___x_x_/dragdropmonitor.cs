/*
 * Turns pointer moves and releases into two static events, and during a move calls a method with
 * false on the items it inspects once the pointer has left their rectangles. mouseMoveEvent
 * consults a global item list only when its flag argument and a static condition both hold. Every
 * path through it ends in exactly one emptyDragDropEvent call, which stores the point in
 * lastx/lasty and raises dragdropEvent. mouseUpEvent raises dragdropFinishedEvent with the release
 * point and that stored point, then resets both to -1.
 */
using System;
using WelreLio._xxxxxx___xxx____xx_x__x;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public static class dragdropmonitor
    {
        public static event EventHandler<dragdropeventargs> dragdropEvent;

        public static event EventHandler<dragdropfinishedeventargs> dragdropFinishedEvent;

        /// <summary>
        /// -1 means no move has been recorded since startup or since the last release.
        /// </summary>
        private static double lastx = -1;
        private static double lasty = -1;

        public static void mouseMoveEvent(Point point, bool b)
        {
            if (b && _xxxx__xxx_xxx_xx_x_x.__xx_x_xxx__x___xxxxxx__)
            {
                var items = _xxxx__xxx_xxx_xx_x_x._xx__x__x___xx_xx_x__x_();
                // Checked first: when the second item is one of two types and the first is of a
                // third type, leaving both rectangles resets both items and ends the move here.
                if (items.Count >= 2)
                {
                    var first = items[0];
                    var second = items[1];
                    if (second is __xxx_xxxxxxxx____x_xxx || second is __xxx_x_x_xxx__xx___x___)
                    {
                        if (first is _____x_xx_xxx__xx__x_)
                        {
                            var rect = first.___x____xxxxx_____x;
                            if (!rect.Contains(point))
                            {
                                rect = second.___x____xxxxx_____x;
                                if (!rect.Contains(point))
                                {
                                    first._x_xx__xxx__xxx_xx__xx_(false);
                                    second._x_xx__xxx__xxx_xx__xx_(false);
                                    emptyDragDropEvent(point);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Also reached when the pair check did not return; from here on only the first
                // item is tested.
                if (items.Count > 0)
                {
                    var target = items[0];
                    var rect = target.___x____xxxxx_____x;
                    if (!rect.Contains(point) && target._x_xx___x_xxx____xxxx__)
                    {
                        // A point inside any of the item's extra areas counts as still inside, so
                        // nothing is reset.
                        foreach (var area in target.____x_____xx_x_x____x___)
                        {
                            if (area.Contains(point))
                            {
                                emptyDragDropEvent(point);
                                return;
                            }
                        }

                        // The point is outside the rectangle and every area, so the item is reset,
                        // and the static object is called if it exists.
                        target._x_xx__xxx__xxx_xx__xx_(false);
                        if (___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__ != null)
                        {
                            ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x____xxxx__x_x_x_xx__x();
                        }
                    }
                }
            }

            // Runs when b or the static flag is false, or when no branch above returned.
            emptyDragDropEvent(point);
        }

        public static void mouseUpEvent(Point point, bool b)
        {
            // The flag argument is ignored, so every release ends the drag.
            endofdragdrop(point);
        }

        private static void emptyDragDropEvent(Point p)
        {
            lastx = p.X;
            lasty = p.Y;
            // Both events are raised with a null sender and state 0.
            if (dragdropEvent != null)
            {
                var e = new dragdropeventargs(p.X, p.Y, 0);
                dragdropEvent(null, e);
            }
        }

        private static void endofdragdrop(Point p)
        {
            if (dragdropFinishedEvent != null)
            {
                var e = new dragdropfinishedeventargs(p.X, p.Y, lastx, lasty, 0);
                dragdropFinishedEvent(null, e);
            }

            // The reset comes after the event so that handlers still see the recorded point.
            lastx = -1;
            lasty = -1;
        }

        /// <summary>
        /// A right click is always a context click, and a Control+left click is one only while the
        /// static client flag is set; every other button or combination returns false.
        /// </summary>
        public static bool iscontextclick(ButtonEventArgs args)
        {
            if (args.Button == PointerButton.Right)
            {
                return true;
            }

            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ && args.Button == PointerButton.Left && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }

            return false;
        }
    }
}
