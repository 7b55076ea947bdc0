/*
 * Builds and shows the program's popup menus and the window main menu on top of Xwt. Almost every
 * method gets a fresh menu from ____xx_x________x___x__(), fills it from one item list through
 * _x_xx__x__xx__x__x__x__x with the main window, then pops it up: at a given widget and point,
 * through the anchor helper, or over the fallback widget. Some variants first set a search on the
 * shared object _xx__xxxxx__xx_x___xxxx_ so the menu works on one id, and add a Closed handler
 * that clears that search later through a scheduled callback. The last method builds the window
 * main menu instead, or removes it when the accessibility feature applies.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Ixlerio;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _x_xxx_xx_xx_x_x___x__x_
    {
        /// <summary>
        /// Sets a search for id with the Recent kind and All scope on the shared object, then shows
        /// the menu of the parameterless overload, so that menu works on this id until it closes.
        /// </summary>
        public static void _x_xxx__x_xx__xx_xx__x(System.Guid id)
        {
            __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx search = new __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx(id, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.Recent, __xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.All);
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(search);
            _x_xxx__x_xx__xx_xx__x();
        }

        /// <summary>
        /// Fills the menu from _xxxxxxx_xxx___x_xx_xx, passing the main window and true for both
        /// flags, and pops it up over the main window's Content rather than the fallback widget.
        /// </summary>
        public static void _x_xxx__x_xx__xx_xx__x()
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _xxxxxxx_xxx___x_xx_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            // The search is not cleared inside the Closed handler itself; the handler passes 50
            // and a callback to _x_xxx_xx_xxxx___xxxx_x_, and the callback does the clearing.
            menu.Closed += delegate
            {
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () =>
                {
                    // Unlike the other Closed handlers, this one keeps the search while
                    // ____xxxxx_xx_x_____x_xx.__xx_x_x____x_xx___x__x_ is non-null, and clears it
                    // only when that value is null.
                    if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null && ____xxxxx_xx_x_____x_xx.__xx_x_x____x_xx___x__x_ == null)
                    {
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
                    }
                    return false;
                });
            };
            menu.Popup(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Content);
        }

        /// <summary>
        /// Shows the context menu for the current bar entry. If _x______x_x______xx____ is set, the
        /// entry's editor object handles the request and the method returns without building a menu
        /// here. Otherwise the menu list and popup point come from the node or the link attached to
        /// the entry. An entry that has neither, or that has neither of the two flags set, gets no
        /// menu.
        /// </summary>
        public static void _____xx_xxxxx_xxx____x__()
        {
            ___xx___xx_________xxxx barEntry = __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______;
            __xxxxx_xxx__x_x_xxx_xxx entry = barEntry.______x_x__xx__xxx_xxxx_;
            __xx__x___xxxx__xx__x_.____xx___x_xx___xxxx___ graphNode = null;
            __xx__x___xxxx__xx__x_.__x___x___x_x_x_____xxxx graphLink = null;
            List<_x_xxxxxx_x_x_x_x_xx_xx> list = null;
            Xwt.Menu menu = null;
            float x = 0f;
            float y = 0f;
            Widget widget = null;
            // Neither flag is set, so there is nothing to show for this entry.
            if (!barEntry._xxxxxx_xx____xx_xx__xxx && !barEntry._x______x_x______xx____)
            {
                return;
            }
            if (barEntry._x______x_x______xx____)
            {
                // The rectangle is taken at the same position that is used to find the folder and
                // again in the later calls.
                SkiaSharp.SKRect skrect = barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._xx_x_x__xx____xxx_x_xx(barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
                // The popup point is the rectangle's horizontal centre on its bottom edge: for a
                // rectangle from x 10 to 30 with bottom 40, x is 20 and y is 40.
                x = skrect.MidX;
                y = skrect.Bottom;
                __x___x_xx_x_x_xxxx_xxx_._xx_x_x__x_xxx_x_xxxx_xx folder = barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
                ____x_x_xxxxxx___x_x.___xx_____xxx___xxx start, end;
                string text = barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx.____x_xx___x____xxx_x_xx._x__xxxxx___x__x_____x_(barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx._xx_x_xxxxxxxxxxx__xx__x, out start, out end);
                // This branch runs only when no folder was found, so the folder it passes on is
                // always null; the text must also pass the editor's check.
                if (folder == null && barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xx_x_xxx__x__xxxx____(text))
                {
                    barEntry._x____xx____x_xxxx_xx_x.___x_x_x___xxxxxx_x_x_x.___xx___x_xxxx_x_x____xx(x, y, barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx._xx_x_xxxxxxxxxxx__xx__x, folder, null);
                    return;
                }
                // In every other case the editor's own handler gets the point and the position,
                // and the method still returns without building a menu.
                barEntry._x____xx____x_xxxx_xx_x._xx_x_xx___x__xx__(x, y, barEntry._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
                return;
            }
            if (entry._____xxx__xxx____xx_x_x.__xx_x_xxx_x_x_x___xx != null)
            {
                // The lookup fills graphNode through its out parameter, and the next lines read
                // its fields at once, so the lookup must give a non-null node for this id.
                entry._____xxx__xxx____xx_x_x.___xxx__xxxx_x__x_xxx__(((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)entry._____xxx__xxx____xx_x_x.__xx_x_xxx_x_x_x___xx).Id, out graphNode, __xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.Default);
                // Node entries use the _xxxxxxx_xxx___x_xx_xx list, the same list the
                // parameterless overload above shows.
                list = _xxxxxxx_xxx___x_xx_xx;
                x = graphNode._xxx___x_x__xx___x_____x._xxx__x_x_xxxx__xx__xxx;
                y = graphNode._xxx___x_x__xx___x_____x.__xxxxx_x___xx_x_x___x_x;
                widget = barEntry.____x_xxx___xx___xx__x;
            }
            else if (entry._____xxx__xxx____xx_x_x._x_x_xx_xx____xx__x__xxx != null)
            {
                // Link entries work the same way: the lookup fills graphLink, and its fields give
                // the popup point.
                entry._____xxx__xxx____xx_x_x.__xxx___x_x______xx_xx_(((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)entry._____xxx__xxx____xx_x_x._x_x_xx_xx____xx__x__xxx).Id, out graphLink);
                list = ___xxx_xxx___x_x_xx_x___;
                x = graphLink.___xxx_x_x_x___xxx___xx_._xxx__x_x_xxxx__xx__xxx;
                y = graphLink.___xxx_x_x_x___xxx___xx_.__xxxxx_x___xx_x_x___x_x;
                widget = barEntry.____x_xxx___xx___xx__x;
            }
            else
            {
                // The entry has neither a node nor a link, so there is no list to show and no
                // point to place a menu at.
                return;
            }
            menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, list, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Closed += delegate
            {
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () =>
                {
                    // This handler clears the search whenever the shared object exists. It does
                    // not make the second check that the parameterless overload makes.
                    if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
                    {
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
                    }
                    return false;
                });
            };
            // The menu opens at the node or link coordinates, relative to the bar entry's widget,
            // and not at the mouse.
            menu.Popup(widget, x, y);
        }

        /// Widget that menus pop up over when no anchor widget is given
        private static Widget _x_x___xx_xxxx_xxxxx_xx
        {
            get
            {
                // Uses the content of ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_ when that is
                // set, and otherwise falls back to the main window's Content.
                if (___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_ == null)
                {
                    return __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Content;
                }
                return ___x__xxxx_x__xxxxx._xx_x_____x_x___xxxxxx_.Content;
            }
        }

        /// <summary>
        /// Sets a Recent search for id like the first method, but also copies two values of the
        /// shared object into two other fields before showing the _x_xxxxx__xx_x_x_x___x_x list.
        /// </summary>
        public static void _______x_xxx_x__xx______(System.Guid id)
        {
            __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx search = new __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx(id, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.Recent, __xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.All);
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(search);
            // These copies exist only while the menu is open: the Closed callback sets both fields
            // back to null along with the search.
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_.___x___xx_x_xx_xxx__xxx_ = __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._xxx_x_xx_x_xxxxx_x_xx_;
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._xx_xxxxx___x_xx__xxx__ = __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._xx_xx_xxxxxxxx____xxx__;
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x_xxxxx__xx_x_x_x___x_x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Closed += delegate
            {
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () =>
                {
                    if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
                    {
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_.___x___xx_x_xx_xxx__xxx_ = null;
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._xx_xxxxx___x_xx__xxx__ = null;
                    }
                    return false;
                });
            };
            menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
        }

        /// <summary>
        /// Handles the placement for the anchored builders. With a null anchor the menu pops up
        /// over the fallback widget; with an anchor it goes to
        /// _x__x_x______xx__xxx__x.____xx_xx__xxx_x_xx____ instead.
        /// </summary>
        private static void __x_x_xxxx____xxx___x(Xwt.Menu menu, Widget anchor)
        {
            if (anchor == null)
            {
                menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
            }
            else
            {
                _x__x_x______xx__xxx__x.____xx_xx__xxx_x_xx____(menu, anchor);
            }
        }

        /// <summary>
        /// Each builder of this shape differs only in the item list it fills from. It shows the
        /// menu through the anchor helper and returns it to the caller.
        /// </summary>
        public static Xwt.Menu _x___xx__xx___x___xxxxx(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x__xx_xx_x_xxxxxxx_x__, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu ____xxx_xxxx_x_xx_x_xx__(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _xx__xx__xx__x__xx__x_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _xxxx_x_xxxx____xx_x_xx_(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _xx__x__xxx_xx__xx_xxx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _xx_xxxx____xx__x_x_x__x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __x_x_xx____xxx__xxxx_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _x_x_x__xx__xx_xxx_xx_(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x_x___xx____xx_xx___xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _x___xxx_x__xxxx____xx(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __x_xx_x_xxxxx_xx_xxxxxx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Same as the first method but with the People kind. After setting the search it calls the
        /// parameterless overload, which shows the ___xxx_xxx___x_x_xx_x___ list that link entries
        /// also use.
        /// </summary>
        public static void ___x__xx___x__x___xx_xx_(System.Guid id)
        {
            __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx search = new __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx(id, __x_xxxxxx_xxxx___x___.AttachmentEntity._x__x__xx_x_x___xxxx__.People, __xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.All);
            __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(search);
            ___x__xx___x__x___xx_xx_();
        }

        /// <summary>
        /// Always pops up over the fallback widget and also returns the menu. Its Closed callback
        /// clears the search whoever set it.
        /// </summary>
        public static Xwt.Menu ___x__xx___x__x___xx_xx_()
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, ___xxx_xxx___x_x_xx_x___, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Closed += delegate
            {
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () =>
                {
                    if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
                    {
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
                    }
                    return false;
                });
            };
            menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
            return menu;
        }

        /// <summary>
        /// This method sets no search itself, yet its Closed callback clears whatever search is on
        /// the shared object when the callback runs.
        /// </summary>
        public static Xwt.Menu __xx_x__xxxx____x__xx_x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __x___xx_xxxx_x_x__xx_x_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Closed += delegate
            {
                _x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(50, () =>
                {
                    if (__x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_ != null)
                    {
                        __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_._x__xx__x_xx_____x_x__x_(null);
                    }
                    return false;
                });
            };
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _xx___xxx_______x______(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x_x_x__x__xxx_x_____x_x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Has no anchor parameter and no Closed handler, and always opens over the fallback
        /// widget.
        /// </summary>
        public static void ___xx_xx__xxx_xxxxx_x__()
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x_x____x_x_xxx___x_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
        }

        public static Xwt.Menu _xx_x__x__x_xx_xx__xxx__(Widget anchor, bool filtered)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            // When filtered is true, a new list is made without the items whose
            // _xxx_xx__xx_______xx__xx equals the string that __xxx___xx_x__xxx__xx returns for
            // the two literals. When it is false, the field's own list is passed on without a
            // copy.
            List<_x_xxxxxx_x_x_x_x_xx_xx> items = (filtered ? _xx_x_x__xxxx___xx______.Where(delegate(_x_xxxxxx_x_x_x_x_xx_xx menuItem)
            {
                return menuItem._xxx_xx__xx_______xx__xx != __xxx___xx_x__xxx__xx("mew\u007FgZ@[m6.$0\u0005\u0010", "_Ã\u00AD4Tú¿\u008A");
            }).ToList() : _xx_x_x__xxxx___xx______);
            _x_xx__x__xx__x__x__x__x(null, menu, items, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static void ____x_x_________xx__x__x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __xxxxxx_______xx_xx_x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            // This check does the same as the anchor helper, but the method returns nothing, so
            // the caller cannot reach the menu.
            if (anchor != null)
            {
                _x__x_x______xx__xxx__x.____xx_xx__xxx_x_xx____(menu, anchor);
            }
            else
            {
                menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
            }
        }

        public static void ___xxx_xx_xx__x_x_x_x_xx(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _xx__x_x_xxx________xxxx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            // The same inline placement as the method above, here for the _xx__x_x_xxx________xxxx
            // list.
            if (anchor != null)
            {
                _x__x_x______xx__xxx__x.____xx_xx__xxx_x_xx____(menu, anchor);
            }
            else
            {
                menu.Popup(_x_x___xx_xxxx_xxxxx_xx);
            }
        }

        public static Xwt.Menu _xxx_____x__xxxxxxxx___x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _____xx___x__xxxxx___xx_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _x_xx_x_xxx____xx_xx___x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _xxx_x_x_xx__x____x_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Puts the caller's extra items ahead of the _xxx_x_x_xx__x____x_xx list. With two extra
        /// items, the menu holds those two and then the item from __x_xx__x___x___xxx_x__() before
        /// the fill runs. A null or empty extraItems leaves the menu as the factory made it.
        /// </summary>
        public static Xwt.Menu _xxx__xx___x____xxx_xx_(Widget anchor, double x, double y, List<MenuItem> extraItems)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            bool flag = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // Clears the menu first, so nothing the factory put in it comes ahead of the extra
                // items.
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(__x_xx__x___x___xxx_x__());
                flag = false;
            }
            // The last argument is false only when extra items were added; otherwise it is true,
            // as in the other popup builders.
            _x_xx__x__xx__x__x__x__x(null, menu, _xxx_x_x_xx__x____x_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, flag);
            // Pops up at x and y relative to anchor directly, with no fallback when anchor is
            // null.
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Xwt.Menu __x___xx_x_x_xx__xxx_xxx(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __x__x__x_xx__x__x_x_x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu __xxx__x_xxxx__xxx_xx__x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, __x_x_x_x_x_xx_xx__xx_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu ___xx_x_xx__x_x__xxxx___(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x__xx__xxx_x_x__xx_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _xxx_x_xxxx_xx___x____xx(Widget anchor, double x, double y)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, ___xx_xx_x_xx___x_xx, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            // Point-based variant: the caller gives the coordinates and the anchor is used as
            // given.
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Xwt.Menu _xxxx___xxx_x_xxx___xxx_(Widget anchor, double x, double y)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, ____x_xxxx_xxxx_xxxxx_x_, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Xwt.Menu __xx_x_xxxxxx_____xxx_x(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, ___x_x__x_x_x_x_x_xx___x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu ___xx_x_xxx____xxx__xx__(Widget anchor)
        {
            Xwt.Menu menu = ____xx_x________x___x__();
            _x_xx__x__xx__x__x__x__x(null, menu, _x_x_xx__x_xx__xx_x_xx_x, __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x, true, true);
            __x_x_xxxx____xxx___x(menu, anchor);
            return menu;
        }

        public static Xwt.Menu _x__xx_xx___x_x_xx_____x(__x_xx____xxx_x__xx___x window)
        {
            // When a window is given, its __xxx__x_xx_x_x___xx___x flag is set and accessibility
            // is enabled, the window gets no main menu and the method returns null.
            if (window != null && window.__xxx__x_xx_x_x___xx___x && global::WelreLio.AppInfo.Features.AccessibilityEnabled)
            {
                window.MainMenu = null;
                return null;
            }
            // Built as a __xx___xx__x__x____x_ rather than through the factory the popup menus
            // use.
            Xwt.Menu xwt_Menu = new __xx___xx__x__x____x_();
            // Fills with the given window rather than the main window, and with false as the fifth
            // argument where every popup passes true. The window may be null here and the menu is
            // still built and returned.
            _x_xx__x__xx__x__x__x__x(null, xwt_Menu, __xx__xxx__xxxxxx___x___, window, false, true);
            if (window != null)
            {
                // MainMenu must be assigned first, because the accessibility call on the next line
                // reads it back from the window.
                window.MainMenu = xwt_Menu;
                // The accessibility label is one of two strings returned by __xxx___xx_x__xxx__xx,
                // chosen by UseAlternateLabels.
                global::WelreLio.DesktopIntegration.Native.SetMenuAccessibility(window.MainMenu, global::WelreLio.DesktopIntegration.UseAlternateLabels ? __xxx___xx_x__xxx__xx("8âøúÕðÂÈùÞ¬¼", "\u0087Å!\u000E\u000C]$") : __xxx___xx_x__xxx__xx("\r!(>))\u0004\u0016\u001CÍâàà", ";(4©ªx\t\u0015ì3 "));
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxxxxxxxx__x_xxxxx_x__(window);
            }
            return xwt_Menu;
        }
    }
}
