/*
 * Static methods here build and show menus. Each one creates a menu with _x__x_xx__xx_x_xxxxxx__
 * (the last method constructs _xx_____x_x_xxxx__xxx_ instead) and fills it from a fixed item list
 * through __x_____xxxxx_____x_x_x, passing the shared
 * _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__ arguments. It then pops the menu up at a given
 * widget, at explicit coordinates, or at the fallback widget _xx_x_____xxx_xxxxx_xxxx. Several
 * methods first store a value through _x__xx___xxxxxx__xxxx_xx on _xxxxx__x___x__xx__x__x, or
 * depend on one stored elsewhere, and attach a Closed handler that resets it through TimeoutInvoke
 * with a delay of 50. The last method builds a main menu, stores it on the arguments object and
 * hands it to the window manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class __x_x____xx_x_x_____x
    {
        /// <summary>
        /// Fills the menu from __xxxx___xxx__x__xxxxx_x and shows it at the Content of the shared
        /// arguments' _xxx_x_____x_x_xxx_xxx__. On close it clears the stored value, but only under
        /// the condition below.
        /// </summary>
        public static void __xxx_x__xxx_xx__x_x_x_x()
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, __xxxx___xxx__x__xxxxx_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Closed += (sender, e) => _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
            {
                // Unlike the other Closed handlers, this one keeps the stored value while
                // _xx___xx_xx____x_x___._x__x________x_xx___x is non-null, and only clears it once
                // that field is null.
                if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null && _xx___xx_xx____x_x___._x__x________x_xx___x == null)
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(null);
                return false;
            });
            menu.Popup(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Content);
        }

        /// <summary>
        /// Chooses what to show from the state of _xx____x__xxx__xx___xx_. In the
        /// __xxx____x_x___x_x___x_ case it delegates to __xx__xxx__x_xx_x_xxxx and builds no menu.
        /// Otherwise it takes the item list and position from the node or the relation in
        /// information.__x__xx___x___x__x__x_x_, and it returns without a menu when neither is set.
        /// </summary>
        public static void _xx___x___x_xx_____xx_x()
        {
            var collection = _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_;
            var information = collection._xxxxx_xxx_xx__xx__x_x_;
            WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xxxxx_xx_____xxx____x_x node = null;
            WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx.__x___x___xxxx______xxxx relation = null;
            List<__xxx_x___xx___xxxxxxx__> items = null;
            Xwt.Menu menu = null;
            float mouseX = 0.0f, mouseY = 0.0f;
            Xwt.Widget content = null;

            // At least one of the two flags must be set. Without either, nothing is shown.
            if (!collection._x_____xx_xx__xxxx_x___x && !collection.__xxx____x_x___x_x___x_)
                return;
            // This branch is checked first, so if both flags are set it wins over the node and
            // relation branches.
            if (collection.__xxx____x_x___x_x___x_)
            {
                // The anchor point is the horizontal middle of the box at its bottom edge. For
                // example, a box with MidX 120 and Bottom 40 gives the point (120, 40).
                var box = collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._xx____xx__xxxxxx_xxx_xx(collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
                mouseX = box.MidX;
                mouseY = box.Bottom;
                var sphere = collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
                // The two extra out values are discarded. Only the returned label is used, in the
                // check below.
                var label = collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__xxx__x_x_x____x_xx_x__(collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x_xx_x__x___x___xx___x_, out _, out _);
                // When no sphere is found for _____xx_xxxxx__x_xxx and the label passes
                // _x___x_x__x_xxx_xx_xxx_x, the _x_xx_x__x___x___xx___x_ path is taken with the
                // null sphere. In every other case, including a found sphere,
                // _x___xxxx__xxx__x_xx_ is called. Both paths return at once.
                if (sphere == null && collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x___x_x__x_xxx_xx_xxx_x(label))
                {
                    collection.__xx__xxx__x_xx_x_xxxx._x_xx_x_x_xxx_xx_x___.__x_x____x_x_____xx_x_(mouseX, mouseY, collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x_xx_x__x___x___xx___x_, sphere);
                    return;
                }
                collection.__xx__xxx__x_xx_x_xxxx._x___xxxx__xxx__x_xx_(mouseX, mouseY, collection.__xx__xxx__x_xx_x_xxxx.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
                return;
            }
            else if (information.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x != null)
            {
                // The stored value is cast to __xxxx___xxx_xx_xxx_xx__ to get its Id. Any other
                // runtime type throws InvalidCastException here. The node is looked up with the
                // Active filter.
                information.__x__xx___x___x__x__x_x_._x_xxxxx__x___xx_x_xx(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)information.__x__xx___x___x__x__x_x_._x__xx_xx_____xxx__xx_x).Id, out node, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx.Active);
                // The node branch uses this item list and places the menu at the node's
                // _x_x_xx_x_x________xx point, relative to collection.___x__xxx_____x____x___.
                items = __xxxx___xxx__x__xxxxx_x;
                mouseX = node._x_x_xx_x_x________xx.X;
                mouseY = node._x_x_xx_x_x________xx.Y;
                content = collection.___x__xxx_____x____x___;
            }
            else if (information.__x__xx___x___x__x__x_x_.__x__x__x__xxx_x___x_xxx != null)
            {
                // Same pattern for a relation: the cast gives the Id, and the out parameter
                // receives the relation. Its items are the list also used by
                // _x_x_xx______x_x__x_xxxx.
                information.__x__xx___x___x__x__x_x_._x_x__x___x_xx_xx_x____x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)information.__x__xx___x___x__x__x_x_.__x__x__x__xxx_x___x_xxx).Id, out relation);
                items = _x___x_x___x_xxxx____x_x;
                mouseX = relation.___x_x____xxx_x___x__x_x.X;
                mouseY = relation.___x_x____xxx_x___x__x_x.Y;
                content = collection.___x__xxx_____x____x___;
            }
            else
                return;
            // A menu is reached only from the node or relation branch, so items, content and the
            // coordinates have all been assigned by this point.
            menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, items, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            // Unlike the handler in the first method, this clears the stored value without
            // checking _x__x________x_xx___x.
            menu.Closed += (sender, e) => _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
            {
                if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null)
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(null);
                return false;
            });
            // The float coordinates are widened to double for the Popup overload that takes a
            // widget and a position.
            menu.Popup(content, (double)mouseX, (double)mouseY);
        }

        /// <summary>
        /// Fallback anchor for menus shown without a location. It uses __xx_xxxxx_xxx__xx___xxx's
        /// Content when that is non-null, and otherwise the Content of the shared arguments'
        /// _xxx_x_____x_x_xxx_xxx__. It is evaluated on every access, so it follows the current
        /// state.
        /// </summary>
        private static Xwt.Widget _xx_x_____xxx_xxxxx_xxxx => _xx__xxx__x_x__x__x__xx_.__xx_xxxxx_xxx__xx___xxx is null ? _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Content : _xx__xxx__x_x__x__x__xx_.__xx_xxxxx_xxx__xx___xxx.Content;

        /// <summary>
        /// Stores a Thought-kind _x____x__x_xx_xxxx____ for the given id before building the menu.
        /// It then copies two pairs of fields on the same object, so all of them are set while the
        /// menu from _xx_xx__x_xxxx_x_xx_x_x is open. The Closed handler undoes all three
        /// assignments.
        /// </summary>
        public static void _xx____x_x____x__x___x__(Guid id)
        {
            var popup = new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(id, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx.None);
            _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(popup);
            // Copies __xx____xxxxxxxx_xx_x_xx into ____x___xxxxxxxxx__x_x_x. The next line does
            // the same for the second pair. Both copies are set back to null when the menu closes.
            _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.____x___xxxxxxxxx__x_x_x = _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.__xx____xxxxxxxx_xx_x_xx;
            _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._xxxxxxxx___xx_x__xxxx_ = _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x___xxx_x_xxxx_x__x__xx;
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xx_xx__x_xxxx_x_xx_x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Closed += (sender, e) => _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
            {
                // Resets exactly the three values assigned at the start of this method, in the
                // same order.
                if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null)
                {
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(null);
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.____x___xxxxxxxxx__x_x_x = null;
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._xxxxxxxx___xx_x__xxxx_ = null;
                }
                return false;
            });
            menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
        }

        /// <summary>
        /// Shared placement rule for the location-taking methods. A null location falls back to
        /// _xx_x_____xxx_xxxxx_xxxx. A non-null one is passed with the menu to
        /// ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx.
        /// </summary>
        private static void __x____x_x___x____x__x_(Xwt.Menu old, Xwt.Widget location)
        {
            if (location == null)
                old.Popup(_xx_x_____xxx_xxxxx_xxxx);
            else
                ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(old, location);
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _xxxxx_xxx__x___x___xx__(Xwt.Widget location)
        {
            // Like the methods below that follow the same three steps, this one attaches no Closed
            // handler, so it neither sets nor clears any stored value. It returns the menu to the
            // caller.
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, ____xx_x_xx_x____xxx_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu ___xxx_x____x__xxx_x__x_(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xx___x___xx___x__x__x_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu ____________x_x_x_x(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xxxxx_xx__x_xx___x_x_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _x_x___xxx________x_x(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, ___x__x__x__x____xx___x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _xx_xxx__xxx_x_x________(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xxx__xxx_x_xxxxx__xxxx_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _x__xx__x_xxxx__x_x___(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xx_xx___x____x_____x__, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <summary>
        /// Stores a Link-kind _x____x__x_xx_xxxx____ for the id, with none of the extra field
        /// copies done in the Thought version. It then shows the relation menu through the
        /// parameterless overload, whose returned menu is ignored.
        /// </summary>
        public static void _x_x_xx______x_x__x_xxxx(Guid id)
        {
            var popup = new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(id, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Link, WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx.None);
            _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(popup);
            _x_x_xx______x_x__x_xxxx();
        }

        /// <summary>
        /// Uses the same item list as the relation branch above and always shows at the fallback
        /// anchor. The Closed handler clears the stored value whether it was set by the overload
        /// taking a Guid or earlier by another caller.
        /// </summary>
        public static Xwt.Menu _x_x_xx______x_x__x_xxxx()
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _x___x_x___x_xxxx____x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Closed += (sender, e) => _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
            {
                if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null)
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(null);
                return false;
            });
            menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu ____x_x__x_x_x___x__x_x(Xwt.Widget location)
        {
            // Differs from the plain location methods only by the Closed handler. It is attached
            // before the menu is shown, so it is in place when the menu closes.
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _____xxx_x__x__x_____x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Closed += (sender, e) => _xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
            {
                if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null)
                    _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(null);
                return false;
            });
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _xxx__x__x__xxxxxx_x__x(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _____x_______x___x_x_x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <summary>
        /// Always shows at the fallback anchor. It returns nothing and attaches no Closed handler.
        /// </summary>
        public static void ____x____x___xx_xx_xxx_()
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xx__xx___xxxxxx_x_x_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        /// <param name="uniquelyNamed">Indicates if the items of the menu must have a unique name or not.</param>
        public static Xwt.Menu __xx_x_x_____x_xx__x__x_(Xwt.Widget location, bool uniquelyNamed)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            // With uniquelyNamed set, the filtered copy leaves out items whose
            // _xx_x_____xxx_____xxx_ equals the string produced by ______xxxx__xxx_x___xx. Without
            // it, the full ______xx_xxx_xxx____xx list is passed as is.
            var items = uniquelyNamed ? ______xx_xxx_xxx____xx.Where(item => item._xx_x_____xxx_____xxx_ != ______xxxx__xxx_x___xx("½µ\u0087\u008F·\u008Aoj^gyUCTO", "¨zhJÍÎ\u0019\r")).ToList() : ______xx_xxx_xxx____xx;
            __x_____xxxxx_____x_x_x(null, menu, items, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static void _x__x__x__x_x______xx_xx(Xwt.Widget location)
        {
            // Applies the same null check as __x____x_x___x____x__x_ inline but returns nothing,
            // so the caller gets no reference to the menu.
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _xxx______xxx_xx_xx__x__, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            if (location != null)
                ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(menu, location);
            else
                menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static void ___xx__x_xx_xx_x_x__xxx_(Xwt.Widget location)
        {
            // Same inline placement as the method above, for the _x_x_x_x__xxx___x_xx list.
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _x_x_x_x__xxx___x_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            if (location != null)
                ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(menu, location);
            else
                menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _xxx_x_xxxxxx____x____x_(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, ____xx_xx_xxxx_____x_x_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _x____xxx_x_x_xxx___x___(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _x__xx_xxxxx_x__x__x_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <summary>
        /// A non-empty userMenuItems puts the caller's items first, followed by the item from
        /// __xxxx____xxx_x_____xx__(). The items from _x__xx_xxxxx_x__x__x_ are then added with
        /// standard set to false. With a null or empty list, standard stays true and only the fixed
        /// list is used. The menu opens at the given coordinates on the widget.
        /// </summary>
        public static Xwt.Menu ____xx_x__xx_x____xx_(Xwt.Widget widget, double x, double y, List<Xwt.MenuItem> userMenuItems)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            var standard = true;
            if (userMenuItems != null && userMenuItems.Count > 0)
            {
                // Clearing first means the user items start the menu, whatever the factory put in
                // it.
                menu.Items.Clear();
                foreach (var item in userMenuItems)
                    menu.Items.Add(item);
                menu.Items.Add(__xxxx____xxx_x_____xx__());
                standard = false;
            }
            __x_____xxxxx_____x_x_x(null, menu, _x__xx_xxxxx_x__x__x_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, standard);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _xxx_xx____x__x_xxx__x_(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, ___xxx_x__xx_____xxx_xxx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <param name="location">The location where the popup window will be displayed.</param>
        public static Xwt.Menu _______x___xx_xx_x__x___(Xwt.Widget location)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, _x_x___xxxx_x_xx_xxxx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, location);
            return menu;
        }

        /// <summary>
        /// A null widget is allowed here, because the shared helper then falls back to
        /// _xx_x_____xxx_xxxxx_xxxx.
        /// </summary>
        public static Xwt.Menu __xx_xx_x_x__x___x____x_(Xwt.Widget widget)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, __x_x_xxxxx_x_x_x_xx__x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, widget);
            return menu;
        }

        /// <summary>
        /// Shown directly at the given position on the widget. There is no fallback if the widget
        /// is null.
        /// </summary>
        public static Xwt.Menu ______xxx_xx_xx_xx______(Xwt.Widget widget, double mouseX, double mouseY)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, __x_x__x_x_______x_xx_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Popup(widget, mouseX, mouseY);
            return menu;
        }

        /// <summary>
        /// Same direct placement as the method above, for the __x___x____x_xx__x_xxxxx list.
        /// </summary>
        public static Xwt.Menu _xxxxx__x__xx_xxx_x____x(Xwt.Widget widget, double mouseX, double mouseY)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, __x___x____x_xx__x_xxxxx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            menu.Popup(widget, mouseX, mouseY);
            return menu;
        }

        public static Xwt.Menu _x___xxx_x___xxx__xx_xx(Xwt.Widget widget)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, __xx____xx_xxxx__xx_x_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, widget);
            return menu;
        }

        public static Xwt.Menu _xxxx_________xxx_x___(Xwt.Widget widget)
        {
            var menu = _x__x_xx__xx_x_xxxxxx__();
            __x_____xxxxx_____x_x_x(null, menu, ___x____xxxx_x__xxx_xx__, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
            __x____x_x___x____x__x_(menu, widget);
            return menu;
        }

        /// <summary>
        /// Builds the main menu rather than a popup. When args is non-null with
        /// _xxxx_x__x_xxx__x_xx_ set and the static ______x__x_xx_x_x______ flag is also set, it
        /// clears args.MainMenu and returns null. Otherwise it always returns a new menu. A null
        /// args is passed through to the populate call, and then the window manager steps below are
        /// skipped.
        /// </summary>
        public static Xwt.Menu _xxx__x_xx__xx____x__x_x(_xx__x_xx_x_____x_x_xxx args)
        {
            if (args != null && args._xxxx_x__x_xxx__x_xx_ && WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
            {
                args.MainMenu = null;
                return null;
            }
            // Constructed directly rather than through _x__x_xx__xx_x_xxxxxx__. It is populated
            // with false as the fifth argument, which the popup menus leave unset.
            Xwt.Menu menu = new _xx_____x_x_xxxx__xxx_();
            __x_____xxxxx_____x_x_x(null, menu, __x_x_x_xxx_______x_xx_, args, false);
            if (args != null)
            {
                // MainMenu is assigned before the two window manager calls, because the first one
                // reads it from args. It receives one of two strings chosen by
                // ____xxxxx_____x_xxxx_, and the second call gets the whole args object.
                args.MainMenu = menu;
                ___x__x___xxx__xxxx_____.WindowManager._xxxxxxxxx____x___xxx_xx(args.MainMenu, ___x__x___xxx__xxxx_____.____xxxxx_____x_xxxx_ ? ______xxxx__xxx_x___xx("BlfpoFTRs \"&", "\u0096#T÷!o2") : ______xxxx__xxx_x___xx("v(/'\"\u0010\u000B\u000F\u00174åéû", "\u008CìQo+þ6&ry"));
                ___x__x___xxx__xxxx_____.WindowManager.__x_xx___xxx___x_x_x__x(args);
            }
            return menu;
        }
    }
}
