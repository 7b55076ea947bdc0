/*
 * Builds and shows the application's popup menus and the window's main menu, all as static members
 * of the partial MainMenu class. Nearly every method takes a fresh menu from
 * __xxx_x__xx_x_xxxx_x_xxx and fills it from one of the class's item lists with
 * _xx_xxxx_xx_____xxx_xx_. It then either pops the menu up at a widget or point, or hands it to
 * TitleBarLayoutHelper to place under a parent item, and often returns it to the caller. Several
 * menus are tied to a selection context: the method stores a context on
 * DesktopMainWindow.CurrentSelection before the menu opens, and a Closed handler clears it again
 * 50 ms after the menu closes. UpdateFor is the one path that attaches a menu to a window instead
 * of popping it up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public partial class MainMenu
    {
        /// <summary>
        /// Pops the __x_x___xx__xx_xxxxx__xx list over the main window's content, always using
        /// DesktopMainWindow.Current.Content rather than PopupAnchor, so an embedded host is never
        /// the anchor here.
        /// </summary>
        public static void _x_xx__xxx_x_xx_xxxx_()
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, __x_x___xx__xx_xxxxx__xx, DesktopMainWindow.Current, true, true);
            menu.Closed += delegate
            {
                // Clearing is deferred by 50 ms instead of running inside Closed; unlike the other
                // close handlers, this one also skips the clear while
                // __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ is set.
                _xx_x_x______x____xx__.TimeoutInvoke(50, () =>
                {
                    if (DesktopMainWindow.CurrentSelection != null && __x_xx_xx_x____x___x__x._x_xx_xxx__xxx_x__x_x_ == null)
                    {
                        DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx)null);
                    }
                    return false;
                });
            };
            menu.Popup(DesktopMainWindow.Current.Content);
        }

        /// <summary>
        /// Opens a context menu for the view in DesktopMainWindow.___x___xxxxxx_x_xxx_xx__. When
        /// __xxxxxxx__x_xx_xxxx is set it hands off to the view's own members and shows no menu
        /// from this class; otherwise it picks the item list and position from what the view's
        /// Brain currently has selected.
        /// </summary>
        public static void _xx___xx___x_xxxx_xx_x_()
        {
            _x___xxx_xxx_x_xx_x___xx view = DesktopMainWindow.___x___xxxxxx_x_xxx_xx__;
            WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx selection = view.Brain;
            WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxx_xx_xxxx___x_____x firstEntry;
            WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx._x___xx___x___xxxxxxxxxx secondEntry;
            List<__x___xx___x__x_xxxxx___> items;
            Xwt.Menu menu;
            float x;
            float y;
            Xwt.Widget anchor;

            // Nothing happens unless at least one of the two view flags is set; if only
            // __xx_xxxxx___xx__x__x_ is set, control skips the next block and reaches the
            // selection branch.
            if (!view.__xx_xxxxx___xx__x__x_ && !view.__xxxxxxx__x_xx_xxxx)
            {
                return;
            }

            if (view.__xxxxxxx__x_xx_xxxx)
            {
                // The point is centred horizontally on the rectangle at its bottom edge; for
                // example, a rect from (10,20) to (50,40) gives x = 30 and y = 40.
                SkiaSharp.SKRect bounds = view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.____x_____x_xxx_xx__xx__(view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
                x = bounds.MidX;
                y = bounds.Bottom;
                Ixlerio.______x_xx____xxx_xx_x_._x__xxxxx__xxxx_xxxx_xx_ target = view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx_x_xx_x_x__xxx_xxxx(view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
                Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ firstResult, secondResult;
                string result = view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x___x____x_xx__xx_xxx_x._x__x__xx__xx_x_xxxx_xx(view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_._x_x_xx__x___xx_x__xx_, out firstResult, out secondResult);
                // When the lookup finds no target and the check on the returned string passes, the
                // first call runs and the method stops, with target null on that path; in every
                // other case the second call runs at the same point.
                if (target == null && view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__._x_x_xx__x_x_xx__x_x_xx(result))
                {
                    view._xxx__xxxxx_xxx___x_x__x._____xxxx__xx___x_xxx__x._xxx_x__x__x__x___x_x_x(x, y, view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_._x_x_xx__x___xx_x__xx_, target, (string)null);
                    return;
                }

                view._xxx__xxxxx_xxx___x_x__x.____xx_xxx_x_x_xx__x_x_(x, y, view._xxx__xxxxx_xxx___x_x__x._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
                return;
            }

            // Selection kinds are tried in order, _xx___xxxx____xxx_x__x_ first and then
            // _xxxx___x___x_xx___x___x. Both are cast to __x_x___xxxx__xxx__xx__x to reach Id, so
            // an object of any other runtime type throws InvalidCastException.
            if (selection.Selection._xx___xxxx____xxx_x__x_ != null)
            {
                selection.Selection._xxxx_xx__xxx____xx_xx_(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)selection.Selection._xx___xxxx____xxx_x__x_).Id, out firstEntry, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.__xxxxxxx);
                // Reuses the item list of the first method in the class, positioned at the entry's
                // point.
                items = __x_x___xx__xx_xxxxx__xx;
                x = firstEntry.__x_xx__x_x__x_xx__x_x__.X;
                y = firstEntry.__x_xx__x_x__x_xx__x_x__.Y;
                anchor = view.__x_x_x_x__x_x_xx_xx_xxx;
            }
            else if (selection.Selection._xxxx___x___x_xx___x___x != null)
            {
                selection.Selection.__x_x_x____x_____x_xx_(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)selection.Selection._xxxx___x___x_xx___x___x).Id, out secondEntry);
                // This branch shares its item list with _x_xx_xxxxx__xxxx_xx__x_, the menu opened
                // for a Guid with kind Thought.
                items = _x_xx_xxxx_xx_xx_x_x_x_;
                x = secondEntry.____x___x__x_xxx__x_x_xx.X;
                y = secondEntry.____x___x__x_xxx__x_x_xx.Y;
                anchor = view.__x_x_x_x__x_x_xx_xx_xxx;
            }
            else
            {
                // With neither kind of selection present, no menu is built.
                return;
            }

            menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, items, DesktopMainWindow.Current, true, true);
            // Unlike the first method, this delayed clear runs whenever CurrentSelection exists.
            menu.Closed += delegate
            {
                _xx_x_x______x____xx__.TimeoutInvoke(50, () =>
                {
                    if (DesktopMainWindow.CurrentSelection != null)
                    {
                        DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx)null);
                    }
                    return false;
                });
            };
            // Both selection branches anchor on the same view widget, and Xwt reads x and y
            // relative to that widget.
            menu.Popup(anchor, x, y);
        }

        /// <summary>
        /// Prefers the embedded host's content when one exists and falls back to the main window's
        /// content otherwise. Every popup with no explicit position or parent goes through here,
        /// except the first method.
        /// </summary>
        private static Xwt.Widget PopupAnchor
        {
            get
            {
                if (EmbeddedHost.__x_x_xx__x_xx__xxxx == null)
                {
                    return DesktopMainWindow.Current.Content;
                }

                return EmbeddedHost.__x_x_xx__x_xx__xxxx.Content;
            }
        }

        /// <summary>
        /// Opens the __x_xx_x_xxxxx_xxxxxx_xx menu for the given id, after storing a context of
        /// kind Link with flag None on CurrentSelection.
        /// </summary>
        public static void __x__x__x__xx_x___xx__xx(Guid id)
        {
            WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx context = new WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Link, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.None);
            DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_(context);
            // Copies two current values into companion properties before the menu opens. This
            // method sets them and its close handler sets both back to null, so they are filled
            // from here until shortly after this menu closes.
            DesktopMainWindow.CurrentSelection.__x_x_xxxxxxx__x_x__ = DesktopMainWindow.CurrentSelection.__x__xx_x____x____xxx_x;
            DesktopMainWindow.CurrentSelection._x_x___xxx_x___xxx_x_xxx = DesktopMainWindow.CurrentSelection._x_x_xxxx__xx_xx__xx__x_;
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, __x_xx_x_xxxxx_xxxxxx_xx, DesktopMainWindow.Current, true, true);
            menu.Closed += delegate
            {
                _xx_x_x______x____xx__.TimeoutInvoke(50, () =>
                {
                    if (DesktopMainWindow.CurrentSelection != null)
                    {
                        DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx)null);
                        DesktopMainWindow.CurrentSelection.__x_x_xxxxxxx__x_x__ = null;
                        DesktopMainWindow.CurrentSelection._x_x___xxx_x___xxx_x_xxx = null;
                    }
                    return false;
                });
            };
            // Always shown at PopupAnchor; this menu never opens under a parent item.
            menu.Popup(PopupAnchor);
        }

        /// <summary>
        /// A null parent means a free popup at PopupAnchor; otherwise placement relative to the
        /// parent item is left to TitleBarLayoutHelper.
        /// </summary>
        private static void ShowMenu(Xwt.Menu contextMenu, Xwt.Widget parentItem)
        {
            if (parentItem == null)
            {
                contextMenu.Popup(PopupAnchor);
            }
            else
            {
                TitleBarLayoutHelper.___x__xxx_xxx___xxxx__(contextMenu, parentItem);
            }
        }

        /// <summary>
        /// Builds the _x__xx_x_xxx__xxxxx_x__x menu, shows it through ShowMenu and returns it. The
        /// same build, show and return pattern repeats below with other lists.
        /// </summary>
        public static Xwt.Menu __xx_xx____x__xx__xx_x(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x__xx_x_xxx__xxxxx_x__x, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _x_x_x_x__x_____x_____x_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, __x_____x__x_xx__xxx_x_, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _x____xxx____xx_x__x__x_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _xxx_x_x_xx__x_______, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _x_x_xxx_x_xxx_xxxx_xx_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x_xxxxx_x_xxxxx_xxx_x_x, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _xx_x_x_xxx__xxxx_xxx___(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _xxx_xxxxx___x__xxx, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _xx_xxx__x_xxx_____xxxxx(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ___x_xxxxxx_xxxxxx___x, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Stores a context of kind Thought for the id, then shows the menu through the
        /// parameterless overload and discards the menu it returns.
        /// </summary>
        public static void _x_xx_xxxxx__xxxx_xx__x_(Guid id)
        {
            WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx context = new WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.None);
            DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_(context);
            _x_xx_xxxxx__xxxx_xx__x_();
        }

        /// <summary>
        /// Takes no parent, so it always pops at PopupAnchor, and it clears the context 50 ms after
        /// the menu closes.
        /// </summary>
        public static Xwt.Menu _x_xx_xxxxx__xxxx_xx__x_()
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x_xx_xxxx_xx_xx_x_x_x_, DesktopMainWindow.Current, true, true);
            menu.Closed += delegate
            {
                _xx_x_x______x____xx__.TimeoutInvoke(50, () =>
                {
                    if (DesktopMainWindow.CurrentSelection != null)
                    {
                        DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx)null);
                    }
                    return false;
                });
            };
            menu.Popup(PopupAnchor);
            return menu;
        }

        /// <summary>
        /// Placed through ShowMenu like the plain list-bound menus, but also adds the delayed
        /// context clear on close.
        /// </summary>
        public static Xwt.Menu __x_xxx______xxx____x_x(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ____xxxx__x______x_xxx, DesktopMainWindow.Current, true, true);
            menu.Closed += delegate
            {
                _xx_x_x______x____xx__.TimeoutInvoke(50, () =>
                {
                    if (DesktopMainWindow.CurrentSelection != null)
                    {
                        DesktopMainWindow.CurrentSelection.__x__xx_xx___xx__xx_xxx_((WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx)null);
                    }
                    return false;
                });
            };
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _x_x__xx_x_x__x___x___x_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _xx_x__xx__xxxxx_xx__xx_, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Shows the _xx___xx_x_x__xx_x__x_xx list at PopupAnchor, neither returning the menu nor
        /// touching the selection context.
        /// </summary>
        public static void _x___x_xx_xx_xx_xx___x_()
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _xx___xx_x_x__xx_x__x_xx, DesktopMainWindow.Current, true, true);
            menu.Popup(PopupAnchor);
        }

        public static Xwt.Menu _____xx__xxx__x_(Xwt.Widget parentItem, bool filterItems)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            // With filterItems true, a new list is built without every item whose
            // ____xx___xxxx___xx_xx___ equals the value from __xx_x______xx__xx__x_xx. With false,
            // the shared list itself is passed.
            List<__x___xx___x__x_xxxxx___> items = filterItems
                ? _x_x_xx__x_x____xxx_xx_x.Where(item => item.____xx___xxxx___xx_xx___ != __xx_x______xx__xx__x_xx("", "&m¼d\u001C\u0001eÝ")).ToList()
                : _x_x_xx__x_x____xxx_xx_x;
            _xx_xxxx_xx_____xxx_xx_(null, menu, items, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Does the same placement as ShowMenu, written inline, and returns nothing.
        /// </summary>
        public static void __xxx__xx______xxx_xxx_x(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x__xxxxx__x___x_xx_x_x_, DesktopMainWindow.Current, true, true);
            if (parentItem != null)
            {
                TitleBarLayoutHelper.___x__xxx_xxx___xxxx__(menu, parentItem);
            }
            else
            {
                menu.Popup(PopupAnchor);
            }
        }

        public static void ___xx__xx_x__x__x_xxx_xx(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ____xxxx___x_xxxxxxx, DesktopMainWindow.Current, true, true);
            if (parentItem != null)
            {
                TitleBarLayoutHelper.___x__xxx_xxx___xxxx__(menu, parentItem);
            }
            else
            {
                menu.Popup(PopupAnchor);
            }
        }

        public static Xwt.Menu _xxx_x_x_x_____x_x_x_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _xxxxxxx_xx_x___xx__xx__, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu __x_x___x____xx_x___x_xx(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, __xxxxx__xxxx_xx__x_x___, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Shows the __xxxxx__xxxx_xx__x_x___ list, the same one __x_x___x____xx_x___x_xx uses, at
        /// a given point, optionally preceded by items from the caller.
        /// </summary>
        public static Xwt.Menu _x_x___x____xxxxx__xx_x_(Xwt.Widget parentItem, double x, double y, List<Xwt.MenuItem> extraItems)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            bool flag = true;
            // Null or empty extraItems leaves the menu as the factory built it. Otherwise its
            // items are cleared, the extras are added in order, then the item from
            // _xxxx_____x_x____x__xx_ is added, and the sixth populate argument becomes false.
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (Xwt.MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }

                menu.Items.Add(_xxxx_____x_x____x__xx_());
                flag = false;
            }

            _xx_xxxx_xx_____xxx_xx_(null, menu, __xxxxx__xxxx_xx__x_x___, DesktopMainWindow.Current, true, flag);
            // Pops directly on parentItem at the given coordinates, bypassing ShowMenu, so
            // PopupAnchor is never used here.
            menu.Popup(parentItem, x, y);
            return menu;
        }

        public static Xwt.Menu __x___xx__xxxx__xxx_x(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x_x_x_x_x____xx_x_x_xxx, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _____x_x__x__x__x_x___x_(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ___x____x_x__xx_xx_____x, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu ___xx_xxx___xxxxx_x_x_xx(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ___x_xx__x_xxxxxxxx___xx, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Placed at a point like the method above, but with a fixed list and no extra items.
        /// </summary>
        public static Xwt.Menu __x_xx__xxx__xxxx____x__(Xwt.Widget parentItem, double x, double y)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, _x____xxxxxxxx_xx___x_x, DesktopMainWindow.Current, true, true);
            menu.Popup(parentItem, x, y);
            return menu;
        }

        public static Xwt.Menu ___x__xx_xx__xx_xxx____(Xwt.Widget parentItem, double x, double y)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ________xx__xxx__x_x_x__, DesktopMainWindow.Current, true, true);
            menu.Popup(parentItem, x, y);
            return menu;
        }

        public static Xwt.Menu _x_xx__x__xx_xx__xx_____(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, ___x__xxx_x_xxxx_x_xx, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        public static Xwt.Menu _x_xx_xx______x_x_x__x_x(Xwt.Widget parentItem)
        {
            Xwt.Menu menu = __xxx_x__xx_x_xxxx_x_xxx();
            _xx_xxxx_xx_____xxx_xx_(null, menu, __x_______x_x__xx_x____x, DesktopMainWindow.Current, true, true);
            ShowMenu(menu, parentItem);
            return menu;
        }

        /// <summary>
        /// Builds a new main menu on each call, rather than reusing the one already attached.
        /// </summary>
        public static Xwt.Menu UpdateFor(DesktopMainWindow window)
        {
            // On Windows in full screen the window's main menu is removed and null is returned. A
            // null window skips this check and still gets a menu built.
            if (window != null && window.IsFullScreen && _____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsWindows)
            {
                window.MainMenu = null;
                return null;
            }

            // Created directly as _x_xxx_xxxxx_x_xxx__, not through the popup factory. It is
            // filled with false as the fifth argument and the given window, while every popup
            // passes true and DesktopMainWindow.Current.
            Xwt.Menu mainMenu = new _x_xxx_xxxxx_x_xxx__();
            _xx_xxxx_xx_____xxx_xx_(null, mainMenu, _xxx_xx_x__xxxxx____xxxx, window, false, true);
            if (window != null)
            {
                // The menu is attached before the theme call because that call reads it back
                // through window.MainMenu.
                window.MainMenu = mainMenu;
                if (_x_xx__xx__x_xxx___x_xx_.IsDarkTheme)
                {
                    _x_xx__xx__x_xxx___x_xx_.Platform.__xx__x_xxx_xx_x__xxx_x_(window.MainMenu, "");
                }

                // Runs for every non-null window, whether the dark theme is on or not.
                _x_xx__xx__x_xxx___x_xx_.Platform.__x__x__x_x__x_xxxx__x_x(window);
            }

            // With a null window, the built menu is returned without being attached anywhere.
            return mainMenu;
        }
    }
}
