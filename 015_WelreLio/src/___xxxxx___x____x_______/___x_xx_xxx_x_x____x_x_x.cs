/*
 * Builds and shows the popup menus, plus the main menu, for the window held in
 * __xxxx_xxxx___x__xxx_xx_. Every method calls the same fill method, _xx_x__xxxx__xx__xx__x, with
 * a static item list. Every method but the last takes its menu from the factory
 * _x__xx__x_xxx_x_xx__xxx_(). Each popup is then shown in one of three ways: at an anchor through
 * ___xxx_xx_xxx_x__x___x_, at explicit coordinates, or at the fallback widget
 * __xxxx_xx_x_xx___xxx___. Several methods first store an item on the shared object
 * __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ and reset it to null through a callback
 * scheduled with a delay of 50 once the menu closes, so item selection and reset always bracket
 * the menu's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SkiaSharp;
using WelreLio;
using WelreLio.___xxxxx___x____x_______;
using WelreLio.___xxxxx____x_x__x___xx;
using WelreLio.____xx__xxxx__x__x_xx_x;
using WelreLio.____xx__xxxx__x__x_xx_x._______xx__x_x__x_____x;
using WelreLio.______x_xx__xx___xx____._______x_xxx__xx_xxxxx;
using WelreLio.__x___x_xxxx_xx_xx____x_;
using WelreLio.__x___x_xxxx_xx_xx____x_._x__x____x_xx___;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___x__xx__xxx_xx_xxxx__;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x_xxx___xxxxx__;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._____x__xx___x_x_x___x;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.____x__x___x_x_x___x_;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._____xx__________xxx_x;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.____x_____xxxx_x__x___;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__xx_______xxxxx__x___;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.____x___x___x_xx____x_;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xx_x_xxx____xx__;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._x_______x____xx_x_x;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__xxx___x__x_x___x;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._____x__xx___x_x_x___x._x_xx_xxxx_xx_x_;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__xx_xxxxxx_x_xxx_x_;
using WelreLio.__x_xx__xx_____xxx___x__x;
using WelreLio.__x_xx__xx_____xxx___x__x._x_x_xxxx__x___x_____x;
using WelreLio.__xxxxx__x_x___xxxx__xxx;
using WelreLio.__xxxxx__x_x___xxxx__xxx.__x_x_x__xx_____x____x_;
using Ixlerio;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using Xwt;
using _x____x_x__xx___x_x_xx___x;
using _x____x_x__xx___x_x_xx___x._x______x___x_xx;
using static WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_;
using static WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x;
using static WelreLio.__x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_;
using static WelreLio.___xxxxx____xx_xxxx_xx__.__xx_x___xxxxxxxxxx__;
using static WelreLio.___xxxxx____xx_xxxx_xx__.__x_xx_x_x____xx_x_x_;
using static WelreLio.__x___x_xxxx_xx_xx____x_.____xx__xxxx_x_xx_;
using static WelreLio.__x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._____xx_xx_xxxx__;
using static WelreLio.__x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_._x___xxxxxxxx_____x;

namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ___x_xx_xxx_x_x____x_x_x
    {
        /// <summary>
        /// Shows the _xxx___x__x___x____xx_x list over the owner window's Content, with no anchor
        /// or coordinates.
        /// </summary>
        public static void __xxxx_x____x_____xxx___()
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xxx___x__x___x____xx_x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            // The reset is scheduled through ___xxxxx_xxxxxx_x_xxx___ with a delay of 50 rather
            // than run inside the Closed handler itself.
            menu.Closed += (sender, args) => ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                // Unlike the other close handlers, this one clears the shared item only while
                // _x_x_xx__x___x__xxxx_._x_xx__x__x____xx__xx_x is null, so a non-null value there
                // keeps the item set after the menu closes.
                if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null && _x_x_xx__x___x__xxxx_._x_xx__x__x____xx__xx_x == null)
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(null);

                // Each scheduled callback returns false; every close handler in this class ends
                // the same way.
                return false;
            });
            menu.Popup(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.Content);
        }

        /// <summary>
        /// Opens the sidebar's menu for whichever source is active. The first branch runs whenever
        /// ___xxxxx____x__x_xx_xx is set, even if the other flag is also set; the branch ends by
        /// returning, before any Menu is built. Otherwise the context item wins over the focus
        /// item, and the method returns silently if neither is present.
        /// </summary>
        public static void ____xx__xxxx_xx_xxx___xx()
        {
            var sidebar = __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x;

            var api = sidebar.__xxx___xx__xxx_xxx_x_;

            // These start as null and are filled through the out parameters of the lookup calls
            // below. x and y stay 0 and referenceWidget stays null only on the paths that return
            // early.
            WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__x____xxx____x_x__xx__ contextPoint = null;
            WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__xx_x____x_xxx_x_xxx__ focusPoint = null;

            List<_x_x________xx_xx_xxxx_> items = null;
            Menu menu = null;

            var x = 0f;
            var y = 0f;
            Widget referenceWidget = null;

            // Neither sidebar flag is set, so there is nothing to show.
            if(!sidebar._xx_x_x__x__x___xx__x_x && !sidebar.___xxxxx____x__x_xx_xx)
            {
                return;
            }

            if(sidebar.___xxxxx____x__x_xx_xx)
            {
                // The rect and the commands are both looked up for the same position,
                // __x_xxxxx_xxxxx___xx_xx, so they describe the same spot.
                var rect = sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__.__x____x_xx_xxx_x_x_xx(
                    sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);

                var commands = sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__.__xxxx_x_x_x____x_x__x_x(
                    sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);

                // The menu is placed at the horizontal centre of the rect's bottom edge. For
                // example, a rect from X 10 to 30 with Bottom 50 gives x = 20, y = 50.
                x = rect.MidX;
                y = rect.Bottom;

                // Only the returned prefix is used; both out values are discarded.
                var prefix = sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x._xx__x___x_xxxxxx___x__x(
                    sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.____xxxxxx____x__x__xx_, out _, out _);

                // The first call runs only when no commands were found and the prefix passes
                // _x_____xx_x_x_xxxx_xxx_x. On that path the commands argument is always null.
                // Every other case, including commands found, goes to _x___xx_x_x_x_xx_x_.
                if(commands == null && sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._x_____xx_x_x_xxxx_xxx_x(prefix))
                {
                    sidebar._x_x_x_xxxx____xxxxx_x_x.__x_x_xx_xx_x_x__x__x.____xxx__xx_x___xx_____(x, y,
                        sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.____xxxxxx____x__x__xx_, commands, null);
                }
                else
                {
                    sidebar._x_x_x_xxxx____xxxxx_x_x._x___xx_x_x_x_xx_x_(x, y, 
                        sidebar._x_x_x_xxxx____xxxxx_x_x.__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx);
                }

                return;
            }
            else if (api._xx__x__xxxxxxxx___xx.__xx_xx_xx_____x______x_ != null)
            {
                // The explicit cast throws InvalidCastException if the stored object is not a
                // ______x__xx_x_x__xxx__x_.
                var item = (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)api._xx__x__xxxxxxxx___xx.__xx_xx_xx_____x______x_;
                // Fills contextPoint for the item's Id using the Center option. Its
                // _xxx_xx_xxxxx__x_x___ coordinates become the popup position.
                api._xx__x__xxxxxxxx___xx._xxx___x_x__xxxxx___xx__(item.Id, out contextPoint, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.Center);

                // The context path uses the same _xxx___x__x___x____xx_x list as
                // __xxxx_x____x_____xxx___. The focus path below uses _xxx_xxx_x_xxx___xx_x__x.
                items = _xxx___x__x___x____xx_x;

                x = contextPoint._xxx_xx_xxxxx__x_x___.X;
                y = contextPoint._xxx_xx_xxxxx__x_x___.Y;

                referenceWidget = sidebar._xxx__x__xxxxx__x_xxxxx_;
            }
            else if(api._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__ != null)
            {
                var item = (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)api._xx__x__xxxxxxxx___xx._____x____x_xxxxx_xx_x__;
                // Focus lookup takes no placement option. The popup position comes from
                // __x_x_xx_x___xx___x_x_x_ instead of _xxx_xx_xxxxx__x_x___.
                api._xx__x__xxxxxxxx___xx._x___xxxx__xxx__x____x__(item.Id, out focusPoint);

                items = _xxx_xxx_x_xxx___xx_x__x;

                x = focusPoint.__x_x_xx_x___xx___x_x_x_.X;
                y = focusPoint.__x_x_xx_x___xx___x_x_x_.Y;
                referenceWidget = sidebar._xxx__x__xxxxx__x_xxxxx_;
            }
            else
            {
                return;
            }

            menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, items, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Closed += (sender, args) => ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                // Clears the shared item unconditionally, with no second check as in
                // __xxxx_x____x_____xxx___.
                if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null)
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(null);

                return false;
            });
            // The x and y values are passed as coordinates for referenceWidget, which is
            // sidebar._xxx__x__xxxxx__x_xxxxx_ on both paths that reach this line.
            menu.Popup(referenceWidget, x, y);
        }

        /// <summary>
        /// Fallback anchor for menus shown without a widget. It uses the Content of
        /// ______xx__xx_xxxx___x_x_._xxxxxx___x_xx__xxx__x_ when that is set, otherwise the owner
        /// window's Content.
        /// </summary>
        private static Widget __xxxx_xx_x_xx___xxx___ => ______xx__xx_xxxx___x_x_._xxxxxx___x_xx__xxx__x_ == null ? __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.Content : ______xx__xx_xxxx___x_x_._xxxxxx___x_xx__xxx__x_.Content;

        /// <summary>
        /// Shows the ____x_x__x_x_xxxxx__x_xx menu for a project. Before showing it, the method
        /// stores a Project item for projectId, with placement None, as the shared item.
        /// </summary>
        public static void _x__x_xx_x___xxxx_xx_x_x(Guid projectId)
        {
            var item = new WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x(projectId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Project, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.None);
            __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(item);

            // Copies two values on the shared object into their paired fields for the menu's
            // lifetime. The close handler sets both of those fields back to null.
            __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x____x__x___x__x_xxx___ = __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___.__xxx__x_x__xx____x____x;
            __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._xxxxxx_x_xxxxx_x__x__xx = __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___.__x__xx_xxx___x_xxx_x_x_;

            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, ____x_x__x_x_xxxxx__x_xx, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Closed += (sender, args) => ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                // The item and both copied fields are reset together, and only when the shared
                // object still exists.
                if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null)
                {
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(null);

                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x____x__x___x__x_xxx___ = null;
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._xxxxxx_x_xxxxx_x__x__xx = null;
                }
                return false;
            });

            menu.Popup(__xxxx_xx_x_xx___xxx___);
        }

        /// <summary>
        /// Shared placement rule: with no anchor the menu pops at the fallback widget, otherwise
        /// __xx____x___xxx____x_xx._____x_xx_x___x__x__xx positions it against the anchor.
        /// </summary>
        private static void ___xxx_xx_xxx_x__x___x_(Menu menu, Widget anchor)
        {
            if (anchor == null)
            {
                menu.Popup(__xxxx_xx_x_xx___xxx___);
                return;
            }

            __xx____x___xxx____x_xx._____x_xx_x___x__x__xx(menu, anchor);
        }

        /// <summary>
        /// This and the similar anchor methods below differ only in the static list they fill from.
        /// They return the menu after showing it, so callers can keep a reference.
        /// </summary>
        public static Menu __x__xx___xxxxx__xxxx_(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, ___x__xx_x_xx___x__xxxxx, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _xxxx__x___x_xxx_x____x(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xxxxx__xx__xxx_x__x__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _xx__xx_x____xxxxx__xx__(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __x_x__xxx_x___x_x__xx__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _____xxx__xx_xxxxxx_x_x_(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xx_xx__x_xxx_xxx_x_x__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu __x_xxx_x_x_x__x_x___x(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __xx_xx___x_xx____x__x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _x___x_x__xx_x_xx__x___(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __xxx_x_xx_x___x_x_x__xx, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Stores a Note item for noteId, with placement None, then delegates to the parameterless
        /// overload, which shows the menu and clears the item on close.
        /// </summary>
        public static void __x__x__x__x_____xx__xxx(Guid noteId)
        {
            var item = new WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x(noteId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Note, WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.___xxxxxx____xx_____x.None);
            __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(item);

            __x__x__x__x_____xx__xxx();
        }

        /// <summary>
        /// Called alone, this overload clears whatever shared item was already set once the menu
        /// closes, since it does not set one itself.
        /// </summary>
        public static Menu __x__x__x__x_____xx__xxx()
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xxx_xxx_x_xxx___xx_x__x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Closed += (sender, args) => ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null)
                {
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(null);
                }
                return false;
            });

            menu.Popup(__xxxx_xx_x_xx___xxx___);
            return menu;
        }

        /// <summary>
        /// Unlike most anchor methods, this one also clears the shared item after the menu closes,
        /// although it never sets one.
        /// </summary>
        public static Menu _xx____x__x__xx___x__x_x(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xx_x_xx__x__x_x_x__x__x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Closed += (sender, args) => ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
            {
                if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null)
                {
                    __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x(null);
                }
                return false;
            });

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu ___x__x___xxxx_x__xx_x_(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, ___x_x_xxxx_x___x_xxx__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Always pops at the fallback widget and does not return the menu.
        /// </summary>
        public static void _xx_xx_xxxxxxx_xx__x___()
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xxxx__x__xxx__x_xx_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Popup(__xxxx_xx_x_xx___xxx___);
        }

        /// <summary>
        /// When excludeCommand is true, ToList builds a new filtered list, so the shared
        /// ______xx_xxxx__xxx___xx_ list is not changed. Items whose _x_x____x_xx_xxxx_x__xxx is
        /// not equal to the value from _xxxxxx__xx_x__xxxx_xx are kept; a matching item is dropped.
        /// When false, the shared list itself is passed.
        /// </summary>
        public static Menu __xx_x________xxx__x_x_(Widget anchor, bool excludeCommand)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();

            var items = excludeCommand
                ? ______xx_xxxx__xxx___xx_.Where(item => item._x_x____x_xx_xxxx_x__xxx != _xxxxxx__xx_x__xxxx_xx("hnjpZQE\\hM#;=>\u0015", "")).ToList()
                : ______xx_xxxx__xxx___xx_;

            _xx_x__xxxx__xx__xx__x(null, menu, items, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Applies the same anchor-or-fallback rule as ___xxx_xx_xxx_x__x___x_, written inline, and
        /// returns nothing.
        /// </summary>
        public static void ___x_xxxx__x_xxxxxx__(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _x_x____xxx_x__xx_xx__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            if (anchor != null)
            {
                __xx____x___xxx____x_xx._____x_xx_x___x__x__xx(menu, anchor);
                return;
            }

            menu.Popup(__xxxx_xx_x_xx___xxx___);
        }

        public static void _x__x_xx_xx___x__x_x_xx(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xx_xxx_x____xx__x___x_x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            if (anchor != null)
            {
                __xx____x___xxx____x_xx._____x_xx_x___x__x__xx(menu, anchor);
                return;
            }

            menu.Popup(__xxxx_xx_x_xx___xxx___);
        }

        public static Menu ____xx__x_x___x___xx_xx(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __x_xx__xx_xxx_x___xxxx_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu __xx____x_x__xx___x_x_x_(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _____x_x__xxxx__x___xx_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Pops at the given coordinates relative to anchor. Non-empty extraItems are placed ahead
        /// of the regular _____x_x__xxxx__x___xx_ entries.
        /// </summary>
        public static Menu ____x__x___x_x___x_xx_xx(Widget anchor, double x, double y, List<MenuItem> extraItems)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            var clearItems = true;

            // A null or empty extraItems list leaves the menu untouched, and the final fill
            // argument stays true.
            if (extraItems != null && extraItems.Count > 0)
            {
                // The menu is emptied first, so the extras come first. For example, two extras
                // give three items before filling: the extras plus the item returned by
                // _x__xx_xxx_xx_____xx__().
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }

                menu.Items.Add(_x__xx_xxx_xx_____xx__());
                // After extras are added, the fill call gets false as its last argument instead of
                // the true that every other method passes.
                clearItems = false;
            }

            _xx_x__xxxx__xx__xx__x(null, menu, _____x_x__xxxx__x___xx_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, clearItems);

            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu _____xx_xx__x_x___xx__xx(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, ____xxxxxx__xx_x_xx_x_x_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _x__xx__x_x__xx_x_xx_xx(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _x_xxxxxx_xxxx__x_x__xxx, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu _x_x__xx______xxx__xx(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _x_____xx____xxxx__x__x_, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// No null check is made here: anchor goes straight to Popup with the coordinates, unlike
        /// the anchor-or-fallback helper.
        /// </summary>
        public static Menu _x__xxxx___xx_x___xxx__(Widget anchor, double x, double y)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, ____x__xx__xx_xxx______x, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu _x_x__xx_xxxx_x_x_x_x_(Widget anchor, double x, double y)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __x___x_x__xxxx_xx_x_xx, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu _x__xxxxx_____xxxxx__x__(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, __xxx_xx______xxxxxx____, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        public static Menu __xxxxxxxx__xx____x__x__(Widget anchor)
        {
            var menu = _x__xx__x_xxx_x_xx__xxx_();
            _xx_x__xxxx__xx__xx__x(null, menu, _xx_x_xx___x_x_xxx_xx__, __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___, true, true);

            ___xxx_xx_xxx_x__x___x_(menu, anchor);

            return menu;
        }

        /// <summary>
        /// Builds the window's main menu, or removes it. When owner is non-null, its
        /// _____xx__x__xx_xx__xxx_ flag is set and the platform supports accessible text, MainMenu
        /// is cleared and null is returned.
        /// </summary>
        public static Menu _x_x__xx_xxx____x_x_xx(__xxxx_xxxx___x__xxx_xx_ owner)
        {
            if (owner != null && owner._____xx__x__xx_xx__xxx_ && WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                owner.MainMenu = null;
                return null;
            }

            // Created directly as _xx_x_xxx_xx_x_x____ rather than through the factory. The fill
            // call passes owner instead of the class's window and false as its fifth argument,
            // where every other method passes true.
            var menu = new _xx_x_xxx_xx_x_x____();
            _xx_x__xxxx__xx__xx__x(null, menu, _x_x_xx__x__x_xxx___xx_x, owner, false, true);

            if (owner != null)
            {
                // The accessible text is one of two values, chosen by whether accessibility is
                // active when the menu is built.
                owner.MainMenu = menu;
                PlatformServices.UiPlatform.Instance.SetMenuAccessibleText(owner.MainMenu, PlatformServices.UiPlatform.IsAccessibilityActive ? _xxxxxx__xx_x__xxxx_xx("d¤¬¶®§¢²è", "Æ\u009AïÉea51\u0084±vÉe") : _xxxxxx__xx_x__xxxx_xx("Îà÷ÿêèÃ×ß\u008C\u00AD¡£", "\u0089ã_µ¥<Ü\t~¡)\u008D"));
                // Runs only when there is an owner; with a null owner the menu is still built and
                // returned but never attached.
                _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_x__x__x_xx_____x_x_x_(owner);
            }

            return menu;
        }
    }
}
