/*
 * Builds and shows popup menus, and a window's main menu, from static item lists. Most public
 * methods follow one pattern: get a fresh menu from _x__xxxxxxxx_xxxx_x_, fill it with
 * __x_x_xx_xxxxx____x__x from one list, show it under an anchor widget through
 * __xx_x___xx_xxx_x__xxxx_ or at given coordinates, and return it. Several methods first store a
 * wrapper for an item on the static ______xxxxx__x____xxxxxx._xx___xxx___xx_x___ object and reset
 * it to null on a short delay after the menu closes. __x_xx__x_xxx________xx instead takes the
 * target item and the popup position from the current window's state.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixlerio;
    using WelreLio;
    using WelreLio._x______xxxx_x_x__x_xx_;
    using WelreLio.___xx_x_x_x_x__xx____x__;
    using Xwt;

    public partial class _xx_x__xx__xxx_x_xxx_x
    {
        #region Public Static Methods

        /// <summary>
        /// Shows the menu for whatever the current window's state points at. One flag sends the
        /// work to that window's own members without building a menu here. Otherwise the sender's
        /// two members are checked in order to choose the item, the position and the list. The
        /// method returns without doing anything when neither flag is set, or when neither sender
        /// member holds a value.
        /// </summary>
        public static void __x_xx__x_xxx________xx()
        {
            // The static field is read once, and every later step goes through this local, so all
            // branches work on the same window.
            var current = ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x;

            var sender = current._x_x____x_x_xx_xx__x__x;
            // All of these locals are declared up front because only the sender branches below set
            // them. The flag branch returns before any of them is used for a menu.
            _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.CanvasThoughtItem openPacket = null;
            _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.CanvasLinkItem boxWrapper = null;
            List<____x_x__x_xx___x_______> items = null;
            Menu menu = null;
            float alertX = 0;
            float alertY = 0;
            Xwt.Widget parent = null;

            // Both flags false means there is nothing to act on, so nothing is shown.
            if ((current.__xx_x_____xx__xxx_xx_ == false)
                && (current._x____x__xxx____xx___x__ == false))
            {
                return;
            }

            // This branch is tested first, so when both flags are true the sender members below
            // are never consulted.
            if (current._x____x__xxx____xx___x__)
            {
                // The popup point is the horizontal middle and the bottom edge of r. For example,
                // an r spanning x 100 to 200 with its bottom at 40 gives alertX 150 and alertY 40.
                var r = current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.____xxxx_x___xxx_xx_xx(current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);

                alertX = r.MidX;
                alertY = r.Bottom;

                var st = current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.__x_x_x_x____xx__x__x_x_(current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
                string id;
                Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx firstPart, secondPart;
                // The call hands back id and fills firstPart and secondPart as out values. Only id
                // is used below.
                id = current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.____x_x___x_x__.______xxx__x_x___xx__xx_(current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.___xxxx_x_xxxx_xx_x__x_x, out firstPart, out secondPart);

                // Both conditions must hold: no st from the lookup, and id passing the check. In
                // that case a different member handles the point and the key, with st passed as
                // null, and the method stops.
                if ((st == null) && current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._x__x_xx___xx_______(id))
                {
                    current.__x___xx____xxxxxxxxxxxx._x_x__x__xxx__xxx___x__.___xx__xx___x_____xx__x(alertX, alertY, current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.___xxxx_x_xxxx_xx_x__x_x, st, null);
                    return;
                }

                // Every other case in this branch goes to _xxx__x_xx_xxx_x__x_xxx at the same
                // point with the same key.
                current.__x___xx____xxxxxxxxxxxx._xxx__x_xx_xxx_x__x_xxx(alertX, alertY, current.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);

                return;
            }

            // The first member wins. If both members hold values, the second one is ignored.
            if (sender.__x__x_x__x_xxxxx_x__x.__xx_x_x_xxxxx____xxxx_ != null)
            {
                // The held value is cast to _xx__xx_xxxxx___xxxx_x only to read its Id. The lookup
                // fills openPacket through its out parameter, using the Downstream direction.
                sender.__x__x_x__x_xxxxx_x__x.__xxxx_xxxxx__xxx____x__(((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)sender.__x__x_x__x_xxxxx_x__x.__xx_x_x_xxxxx____xxxx_).Id, out openPacket, _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx.Downstream);
                parent = current._x_x_x__x_xx_xxxxxxxx;
                // The popup coordinates come from the found item's own member, so the menu opens
                // at that item's position within parent.
                alertX = openPacket.__xxx____x_x__xx__xx_xx_.____xx__xxxxx_x_______x_;
                alertY = openPacket.__xxx____x_x__xx__xx_xx_._xx_x_x___x_xxxx_x_xx__x;
                items = _x_xxxxx__xxx_xx_xx_xx_x;
            }
            else if (sender.__x__x_x__x_xxxxx_x__x.____x_x___x_x___x_xx___x != null)
            {
                // Same pattern as the first branch, but this lookup fills boxWrapper, takes no
                // direction and picks a different item list.
                sender.__x__x_x__x_xxxxx_x__x._x_x___x___xx_xx_x_x_x_x(((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)sender.__x__x_x__x_xxxxx_x__x.____x_x___x_x___x_xx___x).Id, out boxWrapper);
                parent = current._x_x_x__x_xx_xxxxxxxx;
                alertX = boxWrapper.__xxxx__xx_x_xx_xx___xx.____xx__xxxxx_x_______x_;
                alertY = boxWrapper.__xxxx__xx_x_xx_xx___xx._xx_x_x___x_xxxx_x_xx__x;
                items = _x___xx_x__xx__xx__x_xx;
            }
            else
            {
                return;
            }

            menu = _x__xxxxxxxx_xxxx_x_();

            // The list picked by the branch above decides which entries appear in the menu.
            __x_x_xx_xxxxx____x__x(null, menu, items, ______xxxxx__x____xxxxxx.MainWindow, true);

            // The stored item is not reset inside the Closed handler itself. A callback queued
            // with 50 as its delay argument does that later, so the value stays set for anything
            // that runs right after the menu closes.
            menu.Closed += (closedSender, closedArgs) =>
            {
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, () =>
                {
                    // The callback checks for null because the static object may have been
                    // replaced or cleared before the delay runs out.
                    if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null)
                    {
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(null);
                    }

                    return false;
                });
            };

            // Opens the menu at (alertX, alertY), measured relative to parent.
            menu.Popup(parent, alertX, alertY);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// This is the fallback widget for every popup that has no anchor. It uses the content of
        /// _x__x___xxxxx_xxxxx_x.__x_xxxx__xx_xxx___xxx__ when that is set, and the main window's
        /// content otherwise.
        /// </summary>
        private static Widget _x_x_xxxxxx_x_xx_xxxx
        {
            get
            {
                if (_x__x___xxxxx_xxxxx_x.__x_xxxx__xx_xxx___xxx__ == null)
                {
                    return ______xxxxx__x____xxxxxx.MainWindow.Content;
                }

                return _x__x___xxxxx_xxxxx_x.__x_xxxx__xx_xxx___xxx__.Content;
            }
        }

        /// <summary>
        /// Stores a Link-kind wrapper for itemId, with direction None, before the menu is built, so
        /// the menu's entries can work on that item. The menu opens over the fallback widget.
        /// </summary>
        public static void ___xxxx_x__xx_x___xxxxx_(Guid itemId)
        {
            var wrapper = new _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x(itemId, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Link, _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx.None);
            ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(wrapper);

            // Each of the two properties is copied into its paired property. The close callback
            // resets both copies to null together with the stored wrapper.
            ______xxxxx__x____xxxxxx._xx___xxx___xx_x___._xx_x_x_____xx__x_x__x = ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xxxxx_xx___x_x_x_x_x;
            ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx__xxx__xx___x_xx = ______xxxxx__x____xxxxxx._xx___xxx___xx_x___._xxx_x__xx__xx_xxx_xx__;

            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x__xxx___xx__x__x_____, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Closed += (closedSender, closedArgs) =>
            {
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, () =>
                {
                    if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null)
                    {
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(null);
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___._xx_x_x_____xx__x_x__x = null;
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx__xxx__xx___x_xx = null;
                    }

                    return false;
                });
            };

            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
        }

        /// <summary>
        /// Shared placement rule: a null anchor means the menu pops up over the fallback widget,
        /// and any other anchor goes to __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x.
        /// </summary>
        private static void __xx_x___xx_xxx_x__xxxx_(Menu menu, Xwt.Widget anchor)
        {
            if (anchor == null)
            {
                menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
            }
            else
            {
                __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x(menu, anchor);
            }
        }

        /// <summary>
        /// This method and the similar ones below differ only in the static list they fill the menu
        /// from. Each returns the menu after it has been shown.
        /// </summary>
        public static Menu _x__xx__x_x___xx_x___xxx(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, ___x_x__x_x_x________xx_, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _x_x__xxxxxxxx__xxx_xx_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xxx_x_xx_xxxx____x_____, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu ____x_x____xx_xxx_xx__x(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, ___x______x_____x___x, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _xx_xxx_x______x__x_x(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, __xxxx_xxxx_x_xx___x_xx_, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu __x___xx_____x_xx___x(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x_____xx___x__xx__xx_, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _x_x__x__x___xxxxxxxxx_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xxx_xxxxxx_x_xx_x__xxx_, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Stores a Box-kind wrapper for itemId, then shows the menu through the parameterless
        /// overload. The menu that overload returns is thrown away here.
        /// </summary>
        public static void _x___x__x_xxxx____x__(Guid itemId)
        {
            var wrapper = new _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x(itemId, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.Box, _x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx.None);
            ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(wrapper);

            _x___x__x_xxxx____x__();
        }

        /// <summary>
        /// Does not store anything itself, but its close callback still resets whatever item is
        /// stored. Called without the Guid overload, it therefore clears any wrapper another caller
        /// left there.
        /// </summary>
        public static Menu _x___x__x_xxxx____x__()
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x___xx_x__xx__xx__x_xx, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Closed += (closedSender, closedArgs) =>
            {
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, () =>
                {
                    if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null)
                    {
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(null);
                    }

                    return false;
                });
            };

            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);

            return menu;
        }

        /// <summary>
        /// Anchored like the plain builders, but it also resets the stored item after closing, the
        /// same way the item-specific menus do.
        /// </summary>
        public static Menu __x___x__x_xxx__xx_xx(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xxx_x_xx__x___x_xxxxxx, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Closed += (closedSender, closedArgs) =>
            {
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, () =>
                {
                    if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null)
                    {
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(null);
                    }

                    return false;
                });
            };

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _xx_x_x__xxx_xxxxx_x_xx_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xx_xx_x__x_xxxxxxx____, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Takes no anchor and returns nothing. The menu always opens over the fallback widget and
        /// has no close handling.
        /// </summary>
        public static void ___x___xx_xx_xxxx_xx__x()
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x__x__x_xx_____x__x_x__, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
        }

        public static Menu _x_xxxx___x____x__xxx_xx(Xwt.Widget anchor, bool filtered)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            // When filtered, ToList makes a new list without the entries whose field equals the
            // string built by _xxx___xx_xxxx_xxx_x, and the shared list is left as it is. When not
            // filtered, the shared list is passed directly.
            var items = filtered ? _xxxxx_x_x____x__x_xxx__.Where(item => item._x______x__x___xxx__x != _xxx___xx_xxxx_xxx_x("", "s¡\u0095rÒ")).ToList() : _xxxxx_x_x____x__x_xxx__;

            __x_x_xx_xxxxx____x__x(null, menu, items, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Uses the same anchor-or-fallback placement as __xx_x___xx_xxx_x__xxxx_, written out
        /// inline, and returns nothing.
        /// </summary>
        public static void ___x_xx__x___x_xxx_xx__(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x_x__xxx__xxx_x_x_x___x, ______xxxxx__x____xxxxxx.MainWindow, true);

            if (anchor != null)
            {
                __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x(menu, anchor);
            }
            else
            {
                menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
            }
        }

        /// <summary>
        /// Same inline placement as the method above, with a different list.
        /// </summary>
        public static void _x___x__xx__xx___x__xxx(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, ____x_xx_____xxxxxx_xx, ______xxxxx__x____xxxxxx.MainWindow, true);

            if (anchor != null)
            {
                __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x(menu, anchor);
            }
            else
            {
                menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
            }
        }

        public static Menu _xx__x___xxxxxx__x_x_x(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, ____x_x_xx_x___xx__x_x__, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _x__xxx_x_xx________x_x_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, __xx_xxx___xxx_x_xxxx_x, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Caller-supplied items go first. When there is at least one, the menu's starting items
        /// are cleared, the extras are added, and the item from ______xx_xxxxx____xx__xx is
        /// appended after them. For example, two extras give three entries before filling, and
        /// useOriginal becomes false. With null or an empty list, nothing is cleared and
        /// useOriginal stays true.
        /// </summary>
        public static Menu _x__xx_x__xxxxx_xx____x_(Xwt.Widget anchor, double x, double y, List<MenuItem> extraItems)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            var useOriginal = true;
            if ((extraItems != null) && (extraItems.Count > 0))
            {
                menu.Items.Clear();

                foreach (var extraItem in extraItems)
                {
                    menu.Items.Add(extraItem);
                }

                menu.Items.Add(______xx_xxxxx____xx__xx());
                useOriginal = false;
            }

            // useOriginal is passed as an extra argument, so the filling step knows whether caller
            // items were put in front.
            __x_x_xx_xxxxx____x__x(null, menu, __xx_xxx___xxx_x_xxxx_x, ______xxxxx__x____xxxxxx.MainWindow, true, useOriginal);

            // Opens at (x, y) relative to anchor, with no fallback for a null anchor.
            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu __xx___x_xxxx_xxx_xx_x_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, __x____x__xx_xx_x_xxx__x, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu _xxxxxxx___xx_____x__xx(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, ________x_x_x_xxx_xx__x, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu __xxxxx_xxx_x___x_xx____(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _____x__x_x____xx___xxxx, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Opens at explicit coordinates relative to anchor instead of using the anchor-or-fallback
        /// helper.
        /// </summary>
        public static Menu __xx_x_xx__x__xx_x__xxx(Xwt.Widget anchor, double x, double y)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, __xxxxxx__xxx_xxx__x__x_, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Popup(anchor, x, y);

            return menu;
        }

        /// <summary>
        /// Same as the method above, but fills the menu from a different list.
        /// </summary>
        public static Menu _____x__x__x_x_xx____x_x(Xwt.Widget anchor, double x, double y)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xxx_x_x_xxxxx_x___xx_xx, ______xxxxx__x____xxxxxx.MainWindow, true);

            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu ___xxx__x__x_xx_xx_x(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _x___x__xxx_x_x__xxx___x, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        public static Menu ___x_xxx___x____xx_xx_x_(Xwt.Widget anchor)
        {
            var menu = _x__xxxxxxxx_xxxx_x_();

            __x_x_xx_xxxxx____x__x(null, menu, _xxx____xx_xxx__xxxxx_x_, ______xxxxx__x____xxxxxx.MainWindow, true);

            __xx_x___xx_xxx_x__xxxx_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Builds the main menu for window. When window is set, its own flag is true and the global
        /// flag is true, the window's existing MainMenu is removed and null is returned. In every
        /// other case a menu is returned, even when window is null.
        /// </summary>
        public static Menu __x___xx_xx__x_x___xxxx_(______xxxxx__x____xxxxxx window)
        {
            if (((window != null) && window._x__x_x_x_xxx____x___xx_)
                && ___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
            {
                window.MainMenu = null;
                return null;
            }

            // The main menu uses its own menu class rather than the popup factory, and it is
            // filled with the window itself and false as the last argument, where popups pass
            // MainWindow and true.
            var menu = new _xx_x_x__x_xxx___xx_xx__();

            __x_x_xx_xxxxx____x__x(null, menu, _x___xx__x__x_xx__x_x_x, window, false);

            if (window != null)
            {
                // The menu is attached only when there is a window. With a null window the filled
                // menu is returned without being attached.
                window.MainMenu = menu;

                if (_x__x_x_xx____x____xx_xx._____xxxx_xx_xxxx_xx_xx_)
                {
                    // Runs only when the static flag of _x__x_x_xx____x____xx_xx is set. It
                    // receives the menu just attached to the window.
                    _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xxx_xx___xx__xx__x_(window.MainMenu, _xxx___xx_xxxx_xxx_x("", ""));
                }

                // Runs after MainMenu has been assigned, so it receives the window with its new
                // menu in place.
                _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._xx_x_xx_xxxxxx____x____(window);
            }

            return menu;
        }
        #endregion
    }
}
