/*
 * Builds and opens the application's popup menus and its main menu bar, each from a fixed item
 * list held by this partial class. Almost every method creates a menu with __x_xx_xxx_xxxx_xxxxxx_
 * and fills it through the shared builder _________x_x____xxx___xx. It then shows the menu at a
 * widget, at explicit coordinates, or at the fallback widget from PopupAnchor. Several methods
 * first store a target item on a static object of the window type. They attach a Closed handler
 * that schedules a callback through _xxx__xxxxxxx_x_______x_, and that callback clears the target
 * again. Many methods return the menu so the caller can keep a reference to it.
 */
using Newtonsoft.Json;
using OpenAI.Managers;
using OpenAI.ObjectModels.RequestModels;
using Ixlerio;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio;
using WelreLio.__xxxxxxx_xx_xxx____x__x_x;
using WelreLio.__xxxxxxx_xx_xxx____x__x_x._x_x_x__x__x__x__xx___xx;
using WelreLio.____xx_xxx____x___x_xx_x_;
using WelreLio.____xx_xxx____x___x_xx_x_._xx___xx__x__xx__x_xxx____;
using WelreLio.__x_x_x_xx___x___x_x_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.__x__xx__xx__xx___xx__xx_;
using WelreLio.____x_xx___x_x______x_x___._xx_xx__x_x___xxx_____;
using WelreLio.__x__xx__xx__xx___xx__xx_._xx_xx_xx__xxx_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx;
using WelreLio._xx__x_x_x_x__x___x__xxx.__x_x_xxx_x_xxxxx__x_;
using WelreLio.______x_x_x____xx_x.__xxx_x_x_xxx_x_____x__.__x_x__x_xxx_x_x__;
using WelreLio.______x_x_x____xx_x.__xxx_x_x_xxx_x_____x__;
using WelreLio.______x_x_x____xx_x;
using WelreLio.__x____x___xx__x__xxx_x.___x___x___xx_x_.__xx______xx_xx_x___x;
using WelreLio.__x____x___xx__x__xxx_x.____x_x__x_____x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._____xxxxx_x_xx___xx__;
using WelreLio.__xxxxxxx_xx_xxx____x__x_x._x_x_x__x__x__x__xx___xx.___x__x_x_xxx_x_xxxxx_x_;
using WelreLio.__x__________x.__x_x_xx_xxxx__x_x_xx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x__xx_x____x_xx_xx_xx_
    {
        /// <summary>
        /// Opens the menu built from __xx_x____xxx__x__xx_x_x at the window's content, with no
        /// target set first.
        /// </summary>
        public static void _xx_____xxx_x_xxx____xxx()
        {

            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __xx_x____xxx__x__xx_x_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            // Clearing is scheduled through _xxx__xxxxxxx_x_______x_ with an argument of 50 rather
            // than done inside Closed, so it runs in a later callback, not while the menu is
            // closing.
            menu.Closed += (sender, e) =>

            {
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () =>
                {
                    // Unlike the other Closed handlers, this one clears the target only while
                    // _________xx__xx___xx____._xx_xxxx_x____xx_xxxxx_x is null; when that field
                    // is set, the stored target is left in place.
                    if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null && _________xx__xx___xx____._xx_xxxx_x____xx_xxxxx_x == null)
                    {
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_((____x____xxxx___x_____x_)null);
                    }
                    return false;
                });
            };
            menu.Popup(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Content);
        }

        /// <summary>
        /// Opens a context menu for what the view currently holds, picking the case from two view
        /// flags. If the second flag is set, the menu comes from the view's nested objects and
        /// never from the selection lists below. If only the first flag is set, the selection
        /// decides between the link list and the thought list. If neither flag is set, nothing is
        /// shown.
        /// </summary>
        public static void _xxxx_____xxx_x_x__xx__x()
        {
            var view = _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____;
            var selection = view.__xxx_xxx_x_xxx_x_x_x_;
            __x_x_xxxxxxxx_xxx_____x linkInfo = null;
            _xxx_xxxx__xxxxxxxx__ thoughtInfo = null;
            List<_xxxx_x_x__x__xx_x_x_xx> menuItems = null;
            float x = 0f;
            float y = 0f;
            Widget anchor = null;
            if (!view.____xx_x__xx_x_x_xx_x___ && !view._x__xx__xxxx__x__x__xx_x)
            {
                return;
            }
            else if (view._x__xx__xxxx__x__x__xx_x)
            {
                // The anchor point is the horizontal middle and the bottom edge of the bounds
                // returned for the nested object's current position, so the popup opens just below
                // that element.
                var bounds = view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x.__x_x__xxxx___x__x_x___x(view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
                x = bounds.MidX;
                y = bounds.Bottom;

                var existing = view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);

                string text;
                Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ firstPart, secondPart;
                // Text is taken from the position's second member, and two out parts come back
                // with it; firstPart and secondPart are not read afterwards.
                text = view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._x_x_xxxxx_x____xx_x____(view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_.__x___xxxxxxxx_x_x_, out firstPart, out secondPart);
                // existing is null here, so the call below receives null both for it and for the
                // final string argument. It runs only when no existing entry was found and the
                // text passes the check; in every other case the fallback call is made with the
                // first position member.
                if (existing == null && view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x____x___x____xx__x_x_(text))

                {
                    view._xx_x_x__x_x__x_x__x_x._xxxx_x_xxxx___x_xx_____._xx__xx_x__x_xx_x___x_x(x, y, view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_.__x___xxxxxxxx_x_x_, existing, (string)null);
                    return;
                }

                view._xx_x_x__x_x__x_x__x_x._____xxxx_x__xxx_(x, y, view._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
                return;
            }


            // The link branch wins when both selection fields are set. Both branches cast the
            // field to the same type only to read its Id, then look up layout info whose two
            // coordinates become the popup point.
            if (selection._xx__x_xx__x_xx_xxx__xxx._x_xxx_xxx_x___x_x___x_ != null)
            {
                // The lookup is asked for the Primary variant. Its out value supplies the
                // coordinates and is dereferenced without a null check.
                selection._xx__x_xx__x_xx_xxx__xxx._x_x__xx_xxx_xxxxx____(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)selection._xx__x_xx__x_xx_xxx__xxx._x_xxx_xxx_x___x_x___x_).Id, out linkInfo, ___xx_x_x_xx_______x__x.Primary);
                menuItems = __xx_x____xxx__x__xx_x_x;
                x = linkInfo.__x_x__x__x___x___x__x_x._x__x_xxxx_xx_____xx_x_;
                y = linkInfo.__x_x__x__x___x___x__x_x._x____x__x__xxxx___x___;
                anchor = view.__x__x_xx_xx__x___x_xx_x;
            }
            else if (selection._xx__x_xx__x_xx_xxx__xxx.__xx_xxx__________x_x_x_ != null)
            {
                selection._xx__x_xx__x_xx_xxx__xxx._xxx_x_x__x_x_x__xxx___(((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)selection._xx__x_xx__x_xx_xxx__xxx.__xx_xxx__________x_x_x_).Id, out thoughtInfo);
                menuItems = ____x__x__xxxxxxx_xx__;
                x = thoughtInfo._x_____xxx__xxxx___._x__x_xxxx_xx_____xx_x_;
                y = thoughtInfo._x_____xxx__xxxx___._x____x__x__xxxx___x___;
                anchor = view.__x__x_xx_xx__x___x_xx_x;
            }
            else
            {
                return;
            }
            // Reached only when a link or thought was selected, so menuItems and anchor are always
            // assigned by this point.
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, menuItems, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            // Clears the stored target after the menu closes. Unlike the handler at the top of the
            // file, this one does not check the second static field.
            menu.Closed += (object sender, EventArgs e) =>
            {
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () =>
                {
                    if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null)
                    {
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_((____x____xxxx___x_____x_)null);
                    }
                    return false;
                });
            };
            // Shows the menu at coordinates taken from the layout info, relative to the view
            // widget chosen above, not at PopupAnchor.
            menu.Popup(anchor, (double)x, (double)y);
        }

        /// <summary>
        /// Falls back to the window's content when __xxx__x__x________xx_xx on
        /// _xx___xxx____xx___x__x_ is null, and otherwise uses that object's own content.
        /// </summary>
        private static Widget PopupAnchor => _xx___xxx____xx___x__x_.__xxx__x__x________xx_xx == null ?
            _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Content : _xx___xxx____xx___x__x_.__xxx__x__x________xx_xx.Content;

        /// <summary>
        /// Opens the link menu for itemId. The target is stored, and two of the object's properties
        /// are copied into two others, before the menu is built and shown. The Closed handler
        /// undoes all three assignments.
        /// </summary>
        public static void ___x__xxxx__xxxxx_xx__xx(Guid itemId)
        {
            // Builds the target from the id, the Link kind and the None variant.
            var target = new ____x____xxxx___x_____x_(itemId, _x_x__x_xxxx___x_x__x__x.Link, ___xx_x_x_xx_______x__x.None);

            _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_(target);

            // These copies are set before the builder runs, and the close callback resets both to
            // null.
            _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx______x___xx_xxx_x_ = _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._xxx____x__x_xxxxx___xx_;

            _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._x_xx_xxxx___xxxx_xx = _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xx___x_x_xx___xxxxxxx;

            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ______x____x__x___xx_xx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Closed += (object sender, EventArgs e) =>
            {
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () =>
                {
                    if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null)
                    {
                        // The target is cleared and both copied properties are nulled, so nothing
                        // from this menu stays on the shared object after it closes.
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_((____x____xxxx___x_____x_)null);
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx______x___xx_xxx_x_ = null;
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._x_xx_xxxx___xxxx_xx = null;
                    }
                    return false;
                });
            };
            menu.Popup(PopupAnchor);
        }

        /// <summary>
        /// Shared by most anchor-taking methods. A null anchor falls back to PopupAnchor; otherwise
        /// placement is left to ___xxx_xx_x_xx_x___x on _x__xxx_xx____xx__x__x.
        /// </summary>
        private static void ShowMenu(Menu menu, Widget anchor)
        {
            if (anchor == null)
            {
                menu.Popup(PopupAnchor);
                return;
            }
            _x__xxx_xx____xx__x__x.___xxx_xx_x_xx_x___x(menu, anchor);
        }

        /// <summary>
        /// This and the following anchor-based methods differ only in the item list they pass. Each
        /// returns the menu after ShowMenu, without a Closed handler, so nothing is cleared when it
        /// closes.
        /// </summary>
        public static Menu _x_x_x_xxxxxx_x_x_xx__x(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __x___xx_xxx_____x__xxxx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _x___xx__xx_xx_x___x_xx_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _xx___x__xxxx_____xx____, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu __x_x_x____xxx_x_x___x_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _____xx_x__x___x_xxxxxx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _x___xx___xx_xx_xx__x__x(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ____x_xx___xxx__xxx_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _x__xx_x____x_xxx__x_x__(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __xxxxxx_xxx_xxxx_x_x_xx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _xxx______xx_x__xx_x___x(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _x___xxx_x_x_x__xxx__x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Stores a Thought-kind target for itemId and then calls the parameterless overload. That
        /// overload's Closed handler clears the target again, and the menu it returns is discarded
        /// here.
        /// </summary>
        public static void _x____x__x_xx____xxx_x_(Guid itemId)
        {
            var target = new ____x____xxxx___x_____x_(itemId, _x_x__x_xxxx___x_x__x__x.Thought, ___xx_x_x_xx_______x__x.None);
            _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_(target);
            _x____x__x_xx____xxx_x_();
        }

        /// <summary>
        /// Shows the thought menu at PopupAnchor for whatever target is already stored. It clears
        /// that target when the menu closes, whether it was set by the Guid overload or elsewhere.
        /// </summary>
        public static Menu _x____x__x_xx____xxx_x_()
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ____x__x__xxxxxxx_xx__, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Closed += (sender, e) =>
            {
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () =>
                {
                    if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null)
                    {
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_((____x____xxxx___x_____x_)null);
                    }
                    return false;
                });
            };
            menu.Popup(PopupAnchor);
            return menu;
        }

        /// <summary>
        /// Takes its placement from ShowMenu, but also clears the stored target on close, like the
        /// thought and link menus.
        /// </summary>
        public static Menu ____xxx__xxxx__xxx_x____(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _xx____x___x___x__x_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Closed += (sender, e) =>
            {
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () =>
                {
                    if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null)
                    {
                        _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_((____x____xxxx___x_____x_)null);
                    }
                    return false;
                });
            };
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu ___xxxx_x__xx_xxxxxx__(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __xxxxx__xx_x_x_x_x_xx_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Always opens at PopupAnchor and returns nothing, so the caller cannot keep the menu.
        /// </summary>
        public static void ___x_x_x__x_x_x___x_x__()
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __x___x_x__x___xx_x_x_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Popup(PopupAnchor);
        }

        /// <summary>
        /// With filterItems true, the builder gets a new list without the items whose property
        /// equals the value from _x_x_x_x___x__x_xxx_____ for that literal. With false, the shared
        /// list itself is passed.
        /// </summary>
        public static Menu ___xx___x____xxx__x__(Widget anchor, bool filterItems)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            var items = filterItems
                ? _x_xx_____xx_xx___xxxxx.Where(item => item.__xxxx_x_x_xxx_______x_ != _x_x_x_x___x__x_xxx_____("\u000B\u0003\u0015\u001D9ôâùËÐÌÆÞÛ²", "")).ToList()
                : _x_xx_____xx_xx___xxxxx;
            _________x_x____xxx___xx(null, menu, items, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Same placement rule as ShowMenu, written inline, but returns nothing.
        /// </summary>
        public static void _xx____xxxx___xxx_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _x___xx___xx__xx_xx_xx__, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            if (anchor != null)
            {
                _x__xxx_xx____xx__x__x.___xxx_xx_x_xx_x___x(menu, anchor);
                return;
            }
            menu.Popup(PopupAnchor);
        }

        /// <summary>
        /// Same inline placement as the method above, with a different item list.
        /// </summary>
        public static void _xx_xxx_x___x_xxxx_x_xx(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, __x_xx____x_x_x_x_xxx_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            if (anchor != null)
            {
                _x__xxx_xx____xx__x__x.___xxx_xx_x_xx_x___x(menu, anchor);
                return;
            }
            menu.Popup(PopupAnchor);
        }

        public static Menu __xx__xxxx_x__x__xxxx_x_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ____xxxx___x_x__xx_xx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }


        public static Menu __xxxx___x__x_x__xxx_x__(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _xx_xxx_____xxx__x__x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu ___x_xx__x_x__________xx(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _xxx_xxxxx_x_xxxxxxx_xx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu __xx___x_xx____x_xx___x_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _x_x__xx_xxx___x_x__xx_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _xxxx_xx_x__xxxxx_xx_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ___x__xxx_xxxx___xxx_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// When extraItems has entries, the menu is filled with them, followed by the item from
        /// _x_xxxxx_x_x__x__x__x(), and the builder's last argument becomes false. With null or an
        /// empty list, the builder runs with true, as in the other methods.
        /// </summary>
        public static Menu __________xx____xxxx_xx_(Widget anchor, double x, double y, List<MenuItem> extraItems)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            var includeDefaults = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // The menu is cleared before the extra items are added, so the result holds only
                // these items followed by whatever the builder adds with its last argument false.
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(_x_xxxxx_x_x__x__x__x());
                includeDefaults = false;
            }
            // This uses the same item list as _xxxx_xx_x__xxxxx_xx_; only the last argument
            // depends on extraItems.
            _________x_x____xxx___xx(null, menu, ___x__xxx_xxxx___xxx_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, includeDefaults);
            // Opens at the given coordinates relative to anchor instead of going through ShowMenu,
            // so a null anchor does not fall back to PopupAnchor.
            menu.Popup(anchor, x, y);
            return menu;
        }

        /// <summary>
        /// This and the next method build from their lists and open at explicit coordinates
        /// relative to anchor.
        /// </summary>
        public static Menu ___x___xxxxxxxxx__x__x__(Widget anchor, double x, double y)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _____xxx_x______x_xx___, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Menu _xxxx__x_x_x__x_x_xxx_x_(Widget anchor, double x, double y)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ____xx__xx__x_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            menu.Popup(anchor, x, y);
            return menu;
        }

        public static Menu ____xxx__xx_x__x________(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, _xxxx___x__xx__x___x____, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        public static Menu _x_xx__xxx_x_x__xx_x_x_(Widget anchor)
        {
            var menu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, menu, ___x_x_xxxxx______x_x__, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ShowMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Builds the window's menu bar. It returns null and removes the existing bar when the
        /// window flag and the static flag on ______x_xx___x__xxxxx_xx are both set. With a null
        /// window, the bar is built and returned but attached nowhere.
        /// </summary>
        public static Menu _____xx_xxxxxxxxxx___xxx(_x_x_xxxx__xx_______xx window)
        {
            if (window != null && window._xx_x_x__xxxxxx__x__x_x && WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
            {
                window.MainMenu = null;
                return null;
            }
            // Unlike the popup methods, this creates a _x__x_xx___x_xx_x____x directly, and it is
            // the only builder call that passes false as the fourth argument.
            var mainMenu = new _x__x_xx___x_xx_x____x();
            _________x_x____xxx___xx(null, mainMenu, __x___xxx____xx_x_xx, window, false, true);
            if (window != null)
            {
                window.MainMenu = mainMenu;
                // After assignment, the bar and one of two strings from _x_x_x_x___x__x_xxx_____
                // are passed to a helper. The string depends on the static flag, and the second
                // call then receives the window itself.
                __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x_____xxxx____xxxxxx_(window.MainMenu, __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__ ? _x_x_x_x___x__x_xxx_____("(\u0012\u0008êÅàòøéÎÜÌ", "\u008CaÌ±§") : _x_x_x_x___x__x_xxx_____("", ""));
                __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_______x_xx_x_xx__x_(window);
            }
            return mainMenu;
        }
    }
}
