/*
 * Builds Xwt popup menus and the window main menu, filling each from a static item list. Most
 * methods follow one pattern: create a menu with __x__x__x_____x___xxx___ and fill it through
 * ___xxxxxx_xxx_xxx_xx_x_ against the current window. They then either pop it up at once or pass
 * it to ___x_xx__xx___________, which places it by a parent widget. Some methods first store a
 * request on the window's _x_x_xxxxxx_x__xx____x__ object. When the menu closes, a callback
 * scheduled with a delay argument of 50 clears that request by passing null.
 * __xxxx_____xxxx____x_x__ builds the main menu and attaches it to the window instead of popping
 * anything up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx;
using WelreLio._xxx_____xx_x_x_xx__x;
using Ixlerio;
using Xwt;
using SkiaSharp;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class __xx__xx_xxxxxxx__xxxx__
    {
        /// <summary>
        /// Shows the _xxx_____xx_x__x__xx_xxx menu at the current window's content widget and gives
        /// it no explicit position.
        /// </summary>
        public static void _xxxx_x__xxxxxx__x___xxx()
        {
            Menu menu = __x__x__x_____x___xxx___();

            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xxx_____xx_x__x__xx_xxx, _x___x__x_xxx_xxx__x__xx.Current, true, true);

            // The handler is attached before Popup, so it is in place however quickly the menu is
            // dismissed.
            menu.Closed += (sender, e) =>
            {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                {
                    // The request is cleared only while _xx___x_x__x_x____x__x__ is null, which
                    // none of the other Closed handlers check. While that field is set, whatever
                    // request is pending survives the menu closing.
                    if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null && _x______x___x___x_x___._xx___x_x__x_x____x__x__ == null)
                    {
                        // The cast picks the overload that takes a request object, so a bare null
                        // does not resolve to a different overload.
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x((_xxxxx____xx______x__x)null);
                    }
                    return false;
                });
            };
            menu.Popup(_x___x__x_xxx_xxx__x__xx.Current.Content);
        }

        /// <summary>
        /// Picks an anchor from the view's state and opens a menu there. The command-rectangle mode
        /// wins when both flags are set, then a non-null __xx_x_xxxxx_xx__x_____, then a non-null
        /// _x_x__xx_x___x__xxxx__x_. With none of these, no menu is shown.
        /// </summary>
        public static void _x__xx__xxx__x_x_xx__x()
        {
            ___xx__xx_xx_xx______x__ view = _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_;
            _x_x_xx__x_____xxx_xx_ state = view._x__x_xx__x__xx_x_xxx_;
            __x__x__xxxxxx__xx_ viewCoordinates = null;
            __x_xxx__x_xxxx__xx__xx_ point = null;
            List<______x__xxx__xxxx_x__x> items = null;
            Menu menu = null;
            float xpos = 0;
            float ypos = 0;
            Widget parentView = null;

            // Neither mode flag is set, so there is nothing to anchor a menu to.
            if (!view._x___xxxxxx_x_xxxx__xxx_ && !view.__xxx__x_xx_____x___xxx_) { return; }
            if (view.__xxx__x_xx_____x___xxx_)
            {
                // Looks up the screen rectangle of the item at the current _x___xxx_xx_xxx__xxxx__
                // index so the menu can hang below it.
                SKRect chatCommandRect = view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x___x_x__x___xx__x_x__x(view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
                // Anchor at the rectangle's horizontal centre and its bottom edge. A rect with
                // Left 10, Right 30 and Bottom 40 gives xpos 20 and ypos 40.
                xpos = chatCommandRect.MidX;
                ypos = chatCommandRect.Bottom;
                _____xx__xx_xxxxxx__x_xx._xx__x_x_x_x_xxx_xx_xx__ commandItem = view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.____xx_x____x_xxx___xxxx(view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
                // The mode and parent outputs are required by the call's signature but are not
                // used in this method.
                var command = view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x.__xxx__xx_____x_x______(view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x_____xxxx_xxxxxx__x__x, out var mode, out var parent);
                // With no item at that index and a command that passes the
                // _xxxxx_____x_x_xxxxxx_xx check, the text-based branch runs at the same anchor.
                // Otherwise the menu opens by the index.
                if (commandItem == null && view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._xxxxx_____x_x_xxxxxx_xx(command))
                {
                    view.___x___x_xx____xxx_xxx._x__x____xxx_x____xx__._x__x_xx_xxxxx_x_x_xxxx_(xpos, ypos, view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x_____xxxx_xxxxxx__x__x, commandItem, null);
                }
                else
                {
                    view.___x___x_xx____xxx_xxx.__x_x_xxxxxx_xxxxxxx(xpos, ypos, view.___x___x_xx____xxx_xxx.___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__);
                }
                // This branch never reaches the shared menu build below, because the view's own
                // call has already shown what it needs.
                return;
            }
            else if (state._xx_x_x___x_xxxx__xxx__.__xx_x_xxxxx_xx__x_____ != null)
            {
                // The object is cast to EntityBase only to read its Id. The view coordinates come
                // back through the out parameter from the Main view.
                state._xx_x_x___x_xxxx__xxx__.______xx__x_xx_xxxxxx__x(((_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)state._xx_x_x___x_xxxx__xxx__.__xx_x_xxxxx_xx__x_____).Id, out viewCoordinates, ______xxxx__x_x_x_xxx__.Main);
                items = _xxx_____xx_x__x__xx_xxx;
                xpos = viewCoordinates.___x_x_xxx_xx__xx____.X;
                ypos = viewCoordinates.___x_x_xxx_xx__xx____.Y;
                parentView = view._xxx_xx_x_xxx_xxxxx___;
            }
            else if (state._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_ != null)
            {
                // Same lookup as above, but for the other object kind. It yields a point whose
                // _xx_x_xx__xx__x_xx_x____ gives the anchor and selects a different item list.
                state._xx_x_x___x_xxxx__xxx__._x_____x_xx___x__x___xx_(((_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)state._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id, out point);
                items = _xx_x_x__x__xx_____x_x_x;
                xpos = point._xx_x_xx__xx__x_xx_x____.X;
                ypos = point._xx_x_xx__xx__x_xx_x____.Y;
                parentView = view._xxx_xx_x_xxx_xxxxx___;
            }
            else { return; }


            menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, items, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            // Unlike the handler in _xxxx_x__xxxxxx__x___xxx, this one clears the request whenever
            // the owner object exists.
            menu.Closed += (sender, e) =>
            {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                {
                    if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
                    {
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x((_xxxxx____xx______x__x)null);
                    }
                    return false;
                });
            };
            // Pops relative to _xxx_xx_x_xxx_xxxxx___ using the coordinates taken from whichever
            // branch ran.
            menu.Popup(parentView, xpos, ypos);
        }

        /// <summary>
        /// Default popup target: the content of __x___x___xxx_x_xx_._xxxx_____x__x__x____x_ when
        /// that object exists, otherwise the current window's content.
        /// </summary>
        private static Widget ___x__xx_xx_x_xx
        {
            get
            {
                return __x___x___xxx_x_xx_._xxxx_____x__x__x____x_ == null ? _x___x__x_xxx_xxx__x__xx.Current.Content : __x___x___xxx_x_xx_._xxxx_____x__x__x____x_.Content;
            }
        }

        /// <summary>
        /// Stores an EditContent request for the node and then opens the ____x_x____xx______xx_xx
        /// menu. Closing the menu resets all three fields set here.
        /// </summary>
        public static void _xxx_____xxxx__xxxx_xxxx(Guid nodeid)
        {
            _xxxxx____xx______x__x request = new _xxxxx____xx______x__x(nodeid, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.EditContent, ______xxxx__x_x_x_xxx__.Any);
            _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x(request);
            // Copies the two current values into slots the menu's items can read while it is open.
            // The Closed handler nulls both slots again.
            _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__.__x___x_x_xx__xx____xx_x = _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__.__x__xxx__xxx_xxxxxxxx__;
            _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x_x___xx_xx____x_xxx__x = _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__.__xxx___xxx_x__xx____xx;
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ____x_x____xx______xx_xx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Closed += (sender, e) =>
            {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                {
                    if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
                    {
                        // Clearing order matches the setup: the request first, then both copied
                        // slots.
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x((_xxxxx____xx______x__x)null);
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__.__x___x_x_xx__xx____xx_x = null;
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x_x___xx_xx____x_xxx__x = null;
                    }
                    return false;
                });
            };
            menu.Popup(___x__xx_xx_x_xx);
        }

        /// <summary>
        /// Shared placement step. A null parent falls back to the default target at its default
        /// position. Any other parent is handed to _x__x_x_xx__xxxxxx_xxx_ for positioning.
        /// </summary>
        private static void ___x_xx__xx___________(Menu menu, Widget parent)
        {
            if (parent == null)
            {
                menu.Popup(___x__xx_xx_x_xx);
                return;
            }
            _x__x_x_xx__xxxxxx_xxx_._x_xxx__xx_x__x____x____(menu, parent);
        }

        /// <summary>
        /// Like the other builders that take a parent, this returns the menu after it has been
        /// shown so the caller can hold on to it.
        /// </summary>
        public static Menu _x_xxx__x__x___xx___xx__(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __x___xxx__x______xxxx_x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xx_____x__xx_xx___xxx__(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xx_x_xxxxxx__xx_x_xx_x_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu __xxx__x__xx__xxxxx__(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xx_x_xx_x_xxxxx__x_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xx______xxx__xx__x__x_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xx___x___xxx__x_xx___x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu __x___x_xxxx__x_x__xx__x(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ____x______xx___xx___, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xxx_xxxxx_xx____x__xx_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xx___x___xx___xxx_x_x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Sets an EditLink request for the node and then shows the menu. The returned menu is
        /// discarded, and its Closed handler clears the request.
        /// </summary>
        public static void __x__x_x_x_xx____xx_xxx(Guid nodeid)
        {
            _xxxxx____xx______x__x request = new _xxxxx____xx______x__x(nodeid, _xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.EditLink, ______xxxx__x_x_x_xxx__.Any);
            _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x(request);
            __x__x_x_x_xx____xx_xxx();
        }

        /// <summary>
        /// Always pops at the default target. Used alone, it clears whatever request is pending
        /// when it closes.
        /// </summary>
        public static Menu __x__x_x_x_xx____xx_xxx()
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xx_x_x__x__xx_____x_x_x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Closed += (sender, e) =>
            {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                {
                    if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
                    {
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x((_xxxxx____xx______x__x)null);
                    }
                    return false;
                });
            };
            menu.Popup(___x__xx_xx_x_xx);
            return menu;
        }

        /// <summary>
        /// Same close-time clearing as the menu above, but placed through the parent-aware helper,
        /// so a null parent still falls back to the default target.
        /// </summary>
        public static Menu _xxxxx____x___xx_x_xxxx_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xx___x___xxx_xx_xxx___, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Closed += (sender, e) =>
            {
                ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                {
                    if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
                    {
                        _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x((_xxxxx____xx______x__x)null);
                    }
                    return false;
                });
            };
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xxxxxx_x_x_xx____x_x_x_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _x__xxxxxx____xxx__xxx__, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Has no Closed handler and no parent, so any pending request is left untouched.
        /// </summary>
        public static void _xxxx_x__xx___xxx__x__()
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ____xx_xx_x_x__x_______x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Popup(___x__xx_xx_x_xx);
        }

        public static Menu _x___x_xxx___xx___x_x___(Widget parent, bool filter)
        {
            Menu menu = __x__x__x_____x___xxx___();
            // With filter set, a new list is built that leaves out items whose field equals the
            // value returned by __xx_x___xxx_x_x_x_xx__. Without it, the shared static list is
            // passed as is.
            List<______x__xxx__xxxx_x__x> list = filter ? _x__x_xx_x_xxxx_x_x_x__x.Where(item => item.____xx___xx______xx_xx__ != __xx_x___xxx_x_x_x_xx__("", "õ=ê-·\u0015`Ï\u008E=ø")).ToList() : _x__x_xx_x_xxxx_x_x_x__x;
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, list, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Does the placement inline rather than through ___x_xx__xx___________, but the
        /// null-parent behaviour is the same.
        /// </summary>
        public static void _xx_xx_x_x_xxxx_____x__x(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _x___xxx_xx_x________, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            if (parent != null)
            {
                _x__x_x_xx__xxxxxx_xxx_._x_xxx__xx_x__x____x____(menu, parent);
            }
            else
            {
                menu.Popup(___x__xx_xx_x_xx);
            }
        }

        public static void _x_xxxx_xxxx___x_xx____(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ___xxxx_xx_xx_____xxxxx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            if (parent != null)
            {
                _x__x_x_xx__xxxxxx_xxx_._x_xxx__xx_x__x____x____(menu, parent);
            }
            else
            {
                menu.Popup(___x__xx_xx_x_xx);
            }
        }

        public static Menu _xx_x_xxx__xx___x___(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xxxx_x__x_x_xxx____xxxx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu __xxx___xxxx_xx_xx_x(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xxx__xx____xxxxxx_xx_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Caller-supplied items, when present, go ahead of the standard list, and the last
        /// argument to the fill call becomes false. For example, two extra items produce those two
        /// items, then the item from _xxx_xx_x_x_xx_xx____xxx, then the standard entries. A null or
        /// empty list leaves the flag true.
        /// </summary>
        public static Menu _xxxx___xxxxx_xxxxxxxx__(Widget parent, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = __x__x__x_____x___xxx___();
            bool flag = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // Whatever the factory already put into the menu is dropped so the extra items
                // come first.
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(_xxx_xx_x_x_xx_xx____xxx());
                flag = false;
            }
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xxx__xx____xxxxxx_xx_, _x___x__x_xxx_xxx__x__xx.Current, true, flag);
            menu.Popup(parent, x, y);
            return menu;
        }

        public static Menu _x_xxxxxxx___xxxxxx_x_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ____x_x_xx_xx__x_xxxxx_x, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xx______x_xxx_xxxxx___(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xx__x_xxx__xx__x____xx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _x___xx_x_xxxxx__xx_x_x_(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xxxx_x___x_x_x____xxx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Pops at explicit coordinates inside parent instead of going through the placement
        /// helper.
        /// </summary>
        public static Menu _x__xx_x___x___x____xxx(Widget parent, double x, double y)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, __xx____x_xx_x__xxxx_xxx, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Popup(parent, x, y);
            return menu;
        }

        public static Menu __x_x__x___xxxxxx___x_(Widget parent, double x, double y)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xx_x____xx_x_xxx_x__x_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            menu.Popup(parent, x, y);
            return menu;
        }

        public static Menu _x_xxx__xx__xxxx____x___(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _xx___x_x___x_xx____x_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        public static Menu _xxx_____x_xx_x______xx(Widget parent)
        {
            Menu menu = __x__x__x_____x___xxx___();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, _x_xx_x__xxxxxx_x___x_, _x___x__x_xxx_xxx__x__xx.Current, true, true);
            ___x_xx__xx___________(menu, parent);
            return menu;
        }

        /// <summary>
        /// Builds the window's main menu. When the window exists and both flags are set, the
        /// window's main menu is removed and null is returned.
        /// </summary>
        public static Menu __xxxx_____xxxx____x_x__(_x___x__x_xxx_xxx__x__xx window)
        {
            if (window != null && window.__xxxxx__xx__xxxx_x_xxx_ && _xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
            {
                window.MainMenu = null;
                return null;
            }
            // Built with the _x_____x__xx__x_xxx_xx_ constructor directly rather than the popup
            // factory. It is then filled with the fourth argument false, and the window is passed
            // even when it is null.
            Menu menu = new _x_____x__xx__x_xxx_xx_();
            ___xxxxxx_xxx_xxx_xx_x_(null, menu, ____x__xxxxxx_xx_x_x___x, window, false, true);
            if (window != null)
            {
                window.MainMenu = menu;
                // The menu is assigned to the window before this call so the call can act on
                // window.MainMenu. Which of the two strings is passed depends on
                // __xxxx_x_x_____xxxxx___.
                __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._____x_x_xx__xx_x_x_xx_x(window.MainMenu, __xx_x___xx_xxx_x____x.__xxxx_x_x_____xxxxx___ ? __xx_x___xxx_x_x_x_xx__("2\u001CöàßöÄÂãÐÒ¶", "\"\u0006÷V\u0018ÆYºÍ·") : __xx_x___xxx_x_x_x_xx__("¼\u009E\u0099nyYtFL}RP0", "N\u0003MRh¢\u009B$"));
                __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._x_x__x_xxx_xxxxx_x__xxx(window);
            }
            // When the window is null, the filled menu is returned without being attached to
            // anything.
            return menu;
        }
    }
}
