/*
 * Builds the Xwt menu items for the program's menus from the current state held on a static
 * object: back and forward history lists, a list of open windows, the tabs of the current window,
 * a submenu of scripts sorted by name, and a submenu of note entries with an add action. Each
 * builder makes fresh MenuItem objects and wires click handlers as closures over the loop values
 * they need, so every call returns a new, separate menu. The history builders and the note builder
 * return a fallback or null when the static object read at their start is null. History clicks
 * call a method on that object with a signed offset and then post a navigation event built from
 * the same offset and entry name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class _xx_xxxx_xxxxx_xx__xxx_
    {
        /// <summary>
        /// Builds the back list when isBack is true, otherwise the forward list; with one or no
        /// entries it returns just the item made from context, otherwise one parent item whose
        /// submenu starts with that context item.
        /// </summary>
        static List<MenuItem> __x____x_xxx__x_xx_xx___(__xx_xx_x_x___x___xxxx context, bool isBack)
        {
            var items = new List<MenuItem>();

            var brain = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            if (brain != null)
            {
                var history = brain._x__xx____x_x_xx_x______();
                // Both branches give each entry a captured offset, negative for back and positive
                // for forward, that the click handler passes to the same method.
                if (isBack)
                {
                    var backEntries = history._xx_x_x____x_x___x_x__;
                    // After reversing, entry i gets offset -(i+1): the first entry is -1, the
                    // second -2, and so on.
                    backEntries.Reverse();
                    var backItems = new List<MenuItem>();
                    int offset = -1;
                    for (int i = 0; i < backEntries.Count; i++)
                    {
                        // Copied into a fresh local each pass, so every handler keeps its own
                        // offset rather than the final value of offset.
                        int index = offset;
                        string name = backEntries[i].__xxx_xxx__xxxxxxxxxxxx;
                        var item = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("1\u0016íêïûø\u008DïÕÑËè\u0098º¿\u008D", "Ç6zù³j"), name));

                        item.Clicked += (sender, args) =>
                        {
                            brain.__x____x__x__xx_x_x_x__x(index);

                            // The event label is the entry name for the nearest step (-1) and
                            // otherwise the step count made positive plus a suffix; at offset -3
                            // the text becomes "3" followed by that suffix.
                            var navigationEvent = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("4åôýôûÆ\u0084ôÜÖ²ã\u0086¾\u0086\u0086", "\\ ýbéâ"), index == -1 ? name : (-index).ToString() + _xx_xx__x_xx__x_xx___x_("×\u009Fey}tLZ", "")),
                                __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx.__x___xxxx__x_x______x__,
                                __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                                WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Navigation,
                                WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.None);
                            __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(navigationEvent);
                        };

                        backItems.Add(item);
                        offset--;
                    }
                    // backItems[0] is never shown: the context item stands in its place, and the
                    // loop below adds items from index 1. With 3 entries the submenu holds the
                    // context item, then the items for -2 and -3.
                    if (backItems.Count <= 1)
                    {
                        var MenuItem_Link_Open_NoParent = ___x__xxx___x_xxx_x____x(
                            context);
                        items.Add(MenuItem_Link_Open_NoParent);
                    }
                    else
                    {
                        var MenuItem_Link_Open = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
                        items.Add(MenuItem_Link_Open);
                        MenuItem_Link_Open.SubMenu = new ___xxxxx___xx______x_xx();
                        var MenuItem_Link_Open_NoParent = ___x__xxx___x_xxx_x____x(
                            context);
                        MenuItem_Link_Open.SubMenu.Items.Add(MenuItem_Link_Open_NoParent);
                        for (int j = 1; j < backItems.Count; j++)
                        {
                            MenuItem_Link_Open.SubMenu.Items.Add(backItems[j]);
                        }
                    }
                }
                else
                {
                    // Forward entries keep their stored order, so entry i gets offset i+1.
                    var forwardEntries = history._xx___x__xxx_xx__xxxxx;
                    var forwardItems = new List<MenuItem>();
                    int step = 1;
                    for (int i = 0; i < forwardEntries.Count; i++)
                    {
                        string name = forwardEntries[i].__xxx_xxx__xxxxxxxxxxxx;
                        var item = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), name));
                        // Captured per pass for the same reason as in the back branch.
                        int index = step;

                        item.Clicked += (sender, args) =>
                        {
                            brain.__x____x__x__xx_x_x_x__x(index);

                            // The label is the name only at step 1; at step 2 it is "2" followed
                            // by the suffix.
                            var navigationEvent = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_x_xx___xxxxxxx_x__(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("4åôýôûÆ\u0084ôÜÖ²ã\u0086¾\u0086\u0086", "Ù(d\u0013\u009Bç¾½&Â"), index == 1 ? name : index.ToString() + _xx_xx__x_xx__x_xx___x_("3{B\\FYS7", "°ÖÁÉ\u0013")),
                                __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx.__x___xxxx__x_x______x__,
                                __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx.__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                                WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Navigation,
                                WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.None);
                            __x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(navigationEvent);
                        };

                        forwardItems.Add(item);
                        step++;
                    }
                    // As in the back branch, forwardItems[0] is replaced by the context item and
                    // the loop below adds the others from index 1.
                    if (forwardItems.Count <= 1)
                    {
                        var MenuItem_Link_Open_NoParent = ___x__xxx___x_xxx_x____x(
                            context);
                        items.Add(MenuItem_Link_Open_NoParent);
                    }
                    else
                    {
                        var MenuItem_Link_Open = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("Îïÿí±ôÈÐÔ", ".æ\u0097Ö¶*àK¾\"å"), 0, false));
                        items.Add(MenuItem_Link_Open);
                        MenuItem_Link_Open.SubMenu = new ___xxxxx___xx______x_xx();
                        var MenuItem_Link_Open_NoParent = ___x__xxx___x_xxx_x____x(
                            context);
                        MenuItem_Link_Open.SubMenu.Items.Add(MenuItem_Link_Open_NoParent);
                        for (int j = 1; j < forwardItems.Count; j++)
                        {
                            MenuItem_Link_Open.SubMenu.Items.Add(forwardItems[j]);
                        }
                    }
                }
            }
            else
            {
                // With no object to read history from, the list holds only the context item.
                items.Add(___x__xxx___x_xxx_x____x(
                    context));
            }

            return items;
        }

        /// <summary>
        /// Makes one item per window, labeled from that window's selected tab; clicking brings that
        /// window forward through Present.
        /// </summary>
        static List<MenuItem> _x_x_____x_x_xx___xxxx__()
        {
            var items = new List<MenuItem>();
            foreach (var window in __xx__x_xx_x_xx_xx_x__x_._xxxxxx__x___x_x__x_x_)
            {
                var menuItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(window._x_x____xxx__xxxxx_x_._____xx__xx______x_xxx__.___xxxxxxx__xxx__xx_____, false);
                menuItem.Clicked += (sender, args) =>
                {
                    window.Present();
                };
                // Only the window that equals the current window gets a check mark.
                menuItem.Checked = window == __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_;
                items.Add(menuItem);
            }
            return items;
        }

        /// <summary>
        /// Lists the tabs of the current window and returns an empty list when there is no current
        /// window.
        /// </summary>
        static List<MenuItem> _xxxxxx___x_x_x_x___x_()
        {
            var items = new List<MenuItem>();
            if (__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_ == null)
            {
                return items;
            }

            // The window is held in a local so each click handler changes the window the menu was
            // built for, even if the current window changes later.
            var currentWindow = __xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_;
            foreach (var tab in currentWindow._x_x____xxx__xxxxx_x_._x__xxxxx__xx_xxxxx_xx._____xxxxxxx__xx__x__)
            {
                var menuItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(tab.___xxxxxxx__xxx__xx_____, false);
                menuItem.Clicked += (sender, args) =>
                {
                    // Clicking a tab makes it that window's selected tab.
                    currentWindow._x_x____xxx__xxxxx_x_._____xx__xx______x_xxx__ = tab;
                };
                menuItem.Checked = tab == currentWindow._x_x____xxx__xxxxx_x_._____xx__xx______x_xxx__;
                items.Add(menuItem);
            }
            return items;
        }

        /// <summary>
        /// Returns null when the static object is null, even though the item is already created
        /// above. When the flag checked below is set, the item comes back with an empty submenu.
        /// </summary>
        static MenuItem ___xxx____xxx_x_xx_____(__xx_xx_x_x___x___xxxx context)
        {
            var brain = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            var MenuItem_Link_Script = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", "\u0094öÏÂ"), 0, false));
            if (brain == null)
            {
                return null;
            }
            MenuItem_Link_Script.SubMenu = new ___xxxxx___xx______x_xx();
            if (_xx____xx__xx__xx_x_xx.___xx__x___x__x_x_x_xxxx)
            {
                return MenuItem_Link_Script;
            }

            var scripts = brain.___x__xx_xx_xx__xxx__xx();
            // Sorted by Name so the submenu order does not depend on the order the call returns.
            scripts = scripts.OrderBy(s => s.Name).ToArray();
            if (scripts.Length == 0)
            {
                // An empty result still yields a submenu holding one disabled item rather than no
                // submenu.
                var emptyItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_(",àüüèÕ\u0086áÙî¥½·½²\u0082\u009E\u009A\u008Epx", ";§EV{í¶\u0015(ù\u00A0Ç"), 0, false));
                emptyItem.Sensitive = false;
                MenuItem_Link_Script.SubMenu.Items.Add(emptyItem);
            }
            else
            {
                foreach (var kk in scripts)
                {
                    var scriptItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(kk.Name, false);

                    // The null check guards the Id read below; when that object is null, no script
                    // is checked.
                    if (__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_.___x_xx_xx_xxxx_xxx_x_x._x____x__x_xxx__x_xx___ != null)
                    {
                        // A script is checked only when its Id matches the Id on that object.
                        if (kk.Id == __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_.___x_xx_xx_xxxx_xxx_x_x._x____x__x_xxx__x_xx___._xxx_x_x_x___x__xx_xxx_x)
                        {
                            scriptItem.Checked = true;
                        }
                    }

                    scriptItem.Clicked += (sender, args) =>
                    {
                        // The click passes the script to the object read at the start and hands
                        // the value it returns to the same object whose Id was compared above.
                        var loaded = brain._x___x____x______xxxx_xx(kk);
                        __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_.___x_xx_xx_xxxx_xxx_x_x._x_x____x_xxx_xxx__x___x(loaded);
                    };

                    MenuItem_Link_Script.SubMenu.Items.Add(scriptItem);
                }
            }

            return MenuItem_Link_Script;
        }

        /// <summary>
        /// Builds the note submenu; isSecondary picks the label, skips the add item and passes an
        /// empty note ID list. Returns null when the static object or the property checked below is
        /// null.
        /// </summary>
        static MenuItem _____xx_xxx_____xxx__x_(__xx_xx_x_x___x___xxxx context, _x_xx__xxxxx____xx_xx__x mode)
        {
            var brain = __xx__x_xx_x_xx_xx_x__x_._x_xxxxx___xxx_xx__xx_xx;
            bool isSecondary = mode == _x_xx__xxxxx____xx_xx__x._xx___xxxx__xxx_x___x;
            var menuItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                isSecondary ? _xx_xx__x_xx__x_xx___x_("ëÀÛÐ¥¥¶÷´\u008F\u0081\u0080\u009Bl\u007F<KEWBT_&\u001E0?", "E~xl±Á¬íçµyZ\u001AÆ±\u0004¼\u0006") : _xx_xx__x_xx__x_xx___x_("ëÈÚÎì\u009D±°\u00AD", "Xú\u001F4§p\u00ADöÖyë+G"),
                0, false));
            if (brain == null || brain.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_ == null)
            {
                return null;
            }
            menuItem.SubMenu = new ___xxxxx___xx______x_xx();
            // When this flag is set the submenu is returned empty, before any lookups.
            if (_xx____xx__xx__xx_x_xx.___xx__x___x__x_x_x_xxxx)
            {
                return menuItem;
            }

            // In primary mode the IDs come from a lookup by the Id of the object the add check
            // also uses; the two bool arguments are passed as they stand.
            var Notes = isSecondary
                ? new List<Guid>()
                : brain.__xx___xxx______x____x_(__xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._xx___xx_x_xx_xxxx___xx_.Id, false, true).Data._x_x_xx__xx_x_xx_xx____.Select(n => n.Id).ToList();

            // canAdd only matters in primary mode, where it decides whether the add item is
            // enabled.
            var canAdd = brain._x_xx__x___x___xx_xx_x(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx._x_x___xx___x_x___x, __xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._xx___xx_x_xx_xxxx___xx_.Id);
            var result = brain._x__xx__x_xx___xxx____xx();
            if (!isSecondary)
            {
                var addItem = new MenuItem(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("Lmac3jNEm! ", "ý\u000BW\u00A0\u0082ÁwùÉ"), 0, false));
                if (canAdd)
                {
                    addItem.Clicked += (sender, args) =>
                    {
                        // When this flag is false the click shows a message built from two texts
                        // and returns without opening the dialog.
                        if (!__x_xx___x__xxx____xx_._x_x_xxxxx___x__xx___x)
                        {
                            __x_xx___x__xxx____xx_._xx_xxx_______x____x__._xxxxxxxx__x_x_x_x___x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false),
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("", ""), 0, false));
                            return;
                        }
                        // The dialog is opened with the Id from the property checked at the start,
                        // plus two fixed values.
                        var dialog = new ___xx__xx_x_x_____x_x___(__xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_, brain.__xx__x_x___xxx_x__xxxx_._xx___xx_x_xx_xxxx___xx_.Id,
                            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.__x_xx____xxxxx__x_x_x_x,
                            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.Settings);
                        dialog.__x____xx_xx___x_x___x__();
                    };
                }
                else
                {
                    // Disabled and without a handler, so the item shows but cannot be used.
                    addItem.Sensitive = false;
                }
                menuItem.SubMenu.Items.Add(addItem);
                // An extra item from a helper is added only when the count is above zero, so it is
                // left out for an empty result.
                if (result._x_____xxxx______xx_x_x_ > 0)
                {
                    menuItem.SubMenu.Items.Add(_xx_______xx__xx____xxxx());
                }
            }
            // When the count is above the limit field, a disabled item shows both numbers; with a
            // limit of 50 and a count of 80, the format gets 50 and 80 in that order.
            if (result._x_____xxxx______xx_x_x_ > _____x____xxxxx_xx_x_xx)
            {
                var limitItem = new MenuItem();
                limitItem.Sensitive = false;
                limitItem.Label = string.Format(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(_xx_xx__x_xx__x_xx___x_("bSN7*5<N#\u0007\u0006\u000CïëèññÁàÕÃ\u0083¤¿¢°\u0091£\u0095®cnc", ""), 0, false), _____x____xxxxx_xx_x_xx,
                    result._x_____xxxx______xx_x_x_);
                menuItem.SubMenu.Items.Add(limitItem);
            }

            // Secondary mode takes two IDs from the property checked at the start; primary mode
            // takes one Id from another of its members and passes null as the second.
            Guid? firstId = isSecondary ? brain.__xx__x_x___xxx_x__xxxx_._xxxx_xx_xxxxxxx___x_x_x : (Guid?)brain.__xx__x_x___xxx_x__xxxx_._xx_x__x___x___x___xx_x.Id;
            Guid? secondId = isSecondary ? brain.__xx__x_x___xxx_x__xxxx_._x_xx__xxx__x_x__x__x___ : (Guid?)null;
            // The helper gets the menu, the collection from the result, 0, the note IDs, the two
            // IDs and false, and fills the submenu from them.
            _x_x_x_xx_xx__xx_x__x__x(
                menuItem,
                result._xxxx___x__xx_xx_xxxxx_._xx__xx__xx_x__xx_x____,
                0,
                Notes,
                firstId,
                secondId,
                false);
            return menuItem;
        }
    }
}
