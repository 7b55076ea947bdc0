/*
 * Builds and shows the application's popup menus and the window's main menu. Each method gets a
 * menu (from the shared factory, or a derived menu class for the main menu), fills it through the
 * shared populate helper with one item list and the main window, then shows it at an anchor
 * widget, at explicit coordinates on a widget, or on the default widget. Some methods first store
 * a context object on the main window's state, and register a Closed handler that clears it again
 * after a delay of 50. The graph branch of the right menu shows no menu here and hands the click
 * to the view's own handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.__xx__x___x_xxxx____x_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class _xx_xxxx_x_xxxxxxx___x
    {
        #region top right main menu

        /// <summary>
        /// Shows the top-right menu on the main window's content. When it closes, the stored
        /// context is cleared only if a second static state object is null.
        /// </summary>
        public static void _xxx_xxxx_xx_x__x_()
        {
            var menu = __x_x_xxx_x_x__x______x_();
            // The first argument is null in every populate call in this file; the item list is
            // what makes each menu differ.
            _xxx__x____x__xxxxxx(null, menu, _xx____xx_xx___xxxx__x_, _x__x__x___x_x__xxxx_x.MainWindow);
            // The reset is scheduled with a delay of 50 rather than run inside the Closed event
            // itself, so it happens after the event has been handled.
            menu.Closed += new EventHandler((sender, e) =>
            {
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
                {
                    if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null && ___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx == null) _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(null);
                    return false;
                });
            });

            menu.Popup(_x__x__x___x_x__xxxx_x.MainWindow.Content);
        }

        #endregion

        #region Main Right Menu

        /// <summary>
        /// Opens the context menu for whatever the current view has active. If neither of the
        /// view's two flags is set it does nothing. In graph mode it delegates to the view's own
        /// handlers. Otherwise it picks a marked node first, then a link; with neither selected it
        /// shows nothing.
        /// </summary>
        public static void __xxxx_xx____xxxxxx_x_()
        {
            var view = _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx;
            var selection = view.__xx_x___x__x__x____xx;
            _x__xxxxx_x_x___xx__x__x._x__x___x_x___x_x_xx_ nodeItem = null;
            _x__xxxxx_x_x___xx__x__x._x__xx__x___x__xx_xxx_x linkItem = null;
            List<_x___xx__x___x_x_xxxxx__> items = null;
            Menu menu = null;
            float x = 0;
            float y = 0;
            Widget target = null;
            if (!view._xx_x_xx_xx__xxx_xxx_xx && !view.___x_xxx_x__x___xxxx_x_x)
            {
                return;
            }
            // Graph mode is tested before the node and link selection and returns on its own, so a
            // selected node or link is ignored while this flag is set.
            if (view.___x_xxx_x__x___xxxx_x_x)
            { // for the graph
                // The rectangle is computed for the graph's current position, and the popup point
                // is its horizontal middle at its bottom edge.
                var rect = view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.__x___x_xx_xxx_x_xxxx_(view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
                x = rect.MidX;
                y = rect.Bottom;
                var hit = view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.__x_x_____xxxxxxx_x__x(view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
                // The text lookup uses a different member of the same position object than the
                // rectangle and the hit test. The two out parts are not used afterwards.
                var text = view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._x___xxxxxx_xx_xxx_x_x.____xxx__x__x_x__x_xx_(view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._xxxxxxx_xx______, out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ startPart, out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ endPart);
                // With no hit and the text passing the check, the first handler is called with the
                // position and the null hit. A hit, or text that fails the check, goes to the
                // second handler with the point and position.
                if (hit == null && view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____._x_x_xx_x_xxxx_x__x__x_x(text))
                {
                    view.___xxxx_xxxxx__xx_xxx_x._xxxx___x_x_x__xxx_xx_x.__xxxx__x_xx_xxxxx(x, y, view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_._xxxxxxx_xx______, hit, null);
                }
                else view.___xxxx_xxxxx__xx_xxx_x.___xx_xx__xx_x_xxxxx____(x, y, view.___xxxx_xxxxx__xx_xxx_x._x____xx_xxx__x_x_____.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
                return;
            }
            // Only one branch runs: a marked node takes precedence over a link when both are set.
            if (selection.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x != null)
            { // for marked node
                // The selected object is cast to the item type to read its Id, which is then
                // looked up with the Marked kind. The node lookup passes that kind; the link
                // lookup below does not.
                selection.___xxxx_xx_xxx__x__xx_x_.___x_xxxxx__xxxxx_xx_xxx(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)selection.___xxxx_xx_xxx__x__xx_x_.___x_xxxx__x__x_xx_x_x).Id, out nodeItem, _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.Marked);
                items = _xx____xx_xx___xxxx__x_;
                // The popup coordinates come from the found item's own position, not from the
                // pointer.
                x = nodeItem.___xxx_x__x_xxxx_x__xx.___x_x__xx__xxxx__xxx_xx;
                y = nodeItem.___xxx_x__x_xxxx_x__xx._x_xx__xxx____xxx_xxx_;
                // Both the node and link branches show the menu on the same view widget; only the
                // item list and coordinates differ.
                target = view.___x__xxxx_x__xxxx_x_xx_;
            }
            else if (selection.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__ != null)
            { // for link
                selection.___xxxx_xx_xxx__x__xx_x_.__x_xx___xx_x_xxxxx_x__x(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)selection.___xxxx_xx_xxx__x__xx_x_.__x_xxxx_xx_x_x_xx___x__).Id, out linkItem);
                items = ___xx_x__xx__xxxx___x_;
                x = linkItem._x____x___x__xxx_xxxxx_.___x_x__xx__xxxx__xxx_xx;
                y = linkItem._x____x___x__xxx_xxxxx_._x_xx__xxx____xxx_xxx_;
                target = view.___x__xxxx_x__xxxx_x_xx_;
            }
            else return;
            menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, items, _x__x__x___x_x__xxxx_x.MainWindow);
            menu.Closed += new EventHandler((sender, e) =>
            {
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
                {
                    // Unlike the top-right menu, this reset clears the context whenever the state
                    // object exists, without checking the second object.
                    if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null) _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(null);
                    return false;
                });
            });
            menu.Popup(target, x, y);
        }

        /// <summary>
        /// Default popup target: the content of the secondary window when it exists, otherwise the
        /// main window's content.
        /// </summary>
        static Widget _x_x_x__x_x_x_x__x => _x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx == null ? _x__x__x___x_x__xxxx_x.MainWindow.Content : _x__x_xxx___x__xxx__x_._xxxxx_xxxx_x__x___xx_xx.Content;

        /// <summary>
        /// Opens a menu for the object with the given id. A context is built from the id, a fixed
        /// kind and a fixed mode, and set before the menu is shown, so the menu's items can read
        /// it.
        /// </summary>
        public static void _xxx_xx___x__x__x_xx____(Guid id)
        {
            var context = new _x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.____x__xxxx____xxxx_xxx, _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.__xx_x_xxx_x_xx_xx_x__x);
            _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(context);
            // These two assignments copy values into fields on the same state object, and the
            // Closed handler sets both back to null, so they live only while this menu is open.
            _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxx__x__xx__xxx_____x_x = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxx__x_x__xx_x___x_xxx;
            _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxx__xxxxx__xx_____x = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.___x_x_xxx______xxxx___;
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _x__x________xxx_xx_xx__, _x__x__x___x_x__xxxx_x.MainWindow);
            menu.Closed += new EventHandler((sender, e) =>
            {
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
                {
                    if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null)
                    {
                        _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(null);
                        // The context is reset before the two copied fields are nulled, in the
                        // same callback.
                        _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxx__x__xx__xxx_____x_x = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxx__xxxxx__xx_____x = null;
                    }
                    return false;
                });
            });

            menu.Popup(_x_x_x__x_x_x_x__x);
        }

        /// <summary>
        /// Shared placement rule for the anchor-based menus: a null anchor shows the menu on the
        /// default target, otherwise an external helper places it relative to the anchor.
        /// </summary>
        static void _xx____xx_x_xx_xxx_x___x(Menu menu, Widget anchor)
        {
            if (anchor == null) menu.Popup(_x_x_x__x_x_x_x__x);
            else ____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, anchor);
        }

        /// <summary>
        /// All methods from here that take only an anchor follow one pattern: create the menu, fill
        /// it with its own list, place it with the helper above, and return the menu so the caller
        /// can keep it.
        /// </summary>
        public static Menu ___xx___xx_x__xx____x_xx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx_xxx_xx_x_xxx_x_xx_, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _x_xxxx____x______xxx_xx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ___x_xxxxx_x___x_xx____, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu __x_xxxxxxx____xxxx___x_(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx__xx__xxx___xxx_xx___, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _x____x_xx_x__x___x_x_(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, __x__x_xxx___x_x______xx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _x_xx______xx_x__xx___x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ___x_xx_xx___xxxxxx__, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu __xx_x____xxx_x___x____x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ___xxxx__xxxx_xx__xx_x_x, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Sets a context for the given id (same mode as the id-based menu above, different kind)
        /// and then shows the plain overload. The returned menu is discarded, and this method does
        /// not clear the copied fields set there.
        /// </summary>
        public static void __xxxx__xx____x_____(Guid id)
        {
            var context = new _x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(id, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.____x__xx__x__x_x_x_xx, _x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.__xx_x_xxx_x_xx_xx_x__x);
            _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(context);
            __xxxx__xx____x_____();
        }

        /// <summary>
        /// Uses the same item list as the link menu and always shows on the default target. Its
        /// Closed handler clears the context, including one set by the id overload.
        /// </summary>
        public static Menu __xxxx__xx____x_____()
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ___xx_x__xx__xxxx___x_, _x__x__x___x_x__xxxx_x.MainWindow);
            menu.Closed += new EventHandler((sender, e) =>
            {
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
                {
                    if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null) _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(null);
                    return false;
                });
            });

            menu.Popup(_x_x_x__x_x_x_x__x);
            return menu;
        }

        /// <summary>
        /// Same anchor placement as the other anchor methods, plus the delayed context reset when
        /// the menu closes.
        /// </summary>
        public static Menu _x_____xxx_xxxxx___x_x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx_xx_x_xxx_x___x____, _x__x__x___x_x__xxxx_x.MainWindow);
            menu.Closed += new EventHandler((sender, e) =>
            {
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, () =>
                {
                    if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__ != null) _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x__xxxx_xx__x_x_x_x__x_(null);
                    return false;
                });
            });

            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu __x_xxx_xxx____xxx____x_(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ____xx_xx________x__x_x, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Shows on the default target with no context handling and does not return the menu.
        /// </summary>
        public static void ____xxxxx_xxxx_x__x_xxx()
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, __x__x__x_x__xxx___x_x_, _x__x__x___x_x__xxxx_x.MainWindow);
            menu.Popup(_x_x_x__x_x_x_x__x);
        }

        /// <summary>
        /// With excludeItem false the full shared list is passed as is. With true, a filtered copy
        /// is made that drops every item whose key equals the decoded string.
        /// </summary>
        public static Menu _xxxxx____x_xx_x______(Widget anchor, bool excludeItem)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            var items = excludeItem ? _xxx____xxx____x_x_xxx_.Where(item => item._xx_x_x_x__xxxx_x_xx_x != _xx_xx____x__x_x_xx_x_xx("'?9\u0001-\0\u0016í×üðêÊÏÆ", "\u001D\u0019«mé$\tEw\u0090éÇ?")).ToList() : _xxx____xxx____x_x_xxx_;
            _xxx__x____x__xxxxxx(null, menu, items, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Does the same as the placement helper but written inline with the test reversed, and
        /// returns nothing.
        /// </summary>
        public static void __xx____xxxx___x_x_x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ____x__x___x___xx__x_x__, _x__x__x___x_x__xxxx_x.MainWindow);
            if (anchor != null) ____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, anchor);
            else menu.Popup(_x_x_x__x_x_x_x__x);
        }

        public static void _x_x__xx___x__x_xxxx__x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx__xx__xx_x__x__xx__xx, _x__x__x___x_x__xxxx_x.MainWindow);
            if (anchor != null) ____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, anchor);
            else menu.Popup(_x_x_x__x_x_x_x__x);
        }

        public static Menu _xx_x_xx_x__x_xxxxxx__xx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, ______xx___xx_x___x_xxx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu ____xx_x____xxxx_x__x_(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx__x_xx_xxxx_x__x__x, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Context menu at explicit coordinates on the anchor. Caller-supplied items can take the
        /// place of the default entries.
        /// </summary>
        public static Menu _____x_xx__xxx_xx_xxxxx(Widget anchor, double x, double y, List<MenuItem> extraItems)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            bool addDefaultItems = true;
            // A null or empty list leaves the factory's items untouched and keeps the default
            // entries enabled. A non-empty list replaces the current items, appends the extra item
            // built below, and turns the defaults off through the last populate argument.
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (var item in extraItems) menu.Items.Add(item);
                menu.Items.Add(_xx__x____xxxxxxx__xx_x());
                addDefaultItems = false;
            }
            // The two trailing flags are passed as true and addDefaultItems. For example, two
            // extra items give those two plus the appended item, with addDefaultItems false.
            _xxx__x____x__xxxxxx(null, menu, _xx__x_xx_xxxx_x__x__x, _x__x__x___x_x__xxxx_x.MainWindow, true, addDefaultItems);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Menu __x_xx__x_x_xx__xx__xxx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx____xx_x____xxx__x_xx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _xx___x_xx_xx_x_x_xxx_xx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, __xx__xxx__xxx_x_x_x_xxx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _x___xxxxxxxxxx______xx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, __xx_xxx___xxx___xx__xxx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Like the two-flag call above with both flags true, so default entries are always added,
        /// and shown at the given coordinates.
        /// </summary>
        public static Menu _xx__x__x_x_xxx____xx(Widget anchor, double x, double y)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xx_x____x_xx___x__xxx__, _x__x__x___x_x__xxxx_x.MainWindow, true, true);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Menu _xxxxx_xx__x_x___x__x_xx(Widget anchor, double x, double y)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, __x_xxx_x_x_x___x__xx_x_, _x__x__x___x_x__xxxx_x.MainWindow, true, true);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Menu _xx_xx_xx_____xxxxxxx(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xxxx_x___x____xx__x____, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        public static Menu _xx__xxxx__x_x___x___x(Widget anchor)
        {
            var menu = __x_x_xxx_x_x__x______x_();
            _xxx__x____x__xxxxxx(null, menu, _xxx_xxx__x_xx_x_xxx, _x__x__x___x_x__xxxx_x.MainWindow);
            _xx____xx_x_xx_xxx_x___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Builds and attaches the main menu of a window. With a non-null window, its flag set and
        /// a Windows platform, the window's main menu is removed and null is returned. Callers must
        /// handle a null result.
        /// </summary>
        public static Menu _xx_xxxx_xx__x__x_xx____(_x__x__x___x_x__xxxx_x window)
        {
            if (window != null && window._xxxx__xxxx_xxxx__xxxxx_ && WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
            {
                window.MainMenu = null;
                return null;
            }
            // Built directly instead of through the factory, since the existing comment says this
            // class must derive from Menu.
            var menu = new _____x_______xxx_xx___x_(); // need this class derived from Menu
            // The window may be null here; the menu is still filled and returned, just not
            // attached. The false argument differs from the popup menus.
            _xxx__x____x__xxxxxx(null, menu, _x____xx_xx__x___xxxx__, window, false);
            if (window != null)
            {
                window.MainMenu = menu;
                // This extra call on the attached main menu runs only while the static flag is
                // set.
                if (__x____x__x_xx_xxxx_xxx._x_xxxxxx___xx_x__x____) __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._____xx_x__x___xx_xxxxxx(window.MainMenu, "!?;3z㼶\\");
                // Runs after the menu is attached, so it sees the window with its new main menu.
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xxx_x___x___xxxx___xx__(window);
            }
            return menu;
        }

        #endregion
    }
}
