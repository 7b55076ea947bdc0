/*
 * Builds Xwt menu items from the application's current state: back or forward navigation history,
 * the open windows, the tabs of the current window, a checkable list of entries from a sorted info
 * array, and a submenu of nested entries. Every builder reads shared static state on
 * __xxxx_xxxx___x__xxx_xx_, mainly the object in __x__x__x__xx__xxx___xx, and returns null or a
 * simpler menu when that object is missing. Click handlers are lambdas that capture per-item
 * values, so each item acts on the step, window, tab or info it was built for. Menus are rebuilt
 * by calling these methods again, because labels and check marks are fixed when an item is
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public partial class ___x_xx_xxx_x_x____x_x_x
    {
        /// <summary>
        /// построить меню истории переходов назад или вперёд
        /// </summary>
        /// <returns></returns>
        private static List<MenuItem> __x___x__x_______x_x__x_(_x_x________xx_xx_xxxx_ target, bool backward)
        {
            // The returned list holds exactly one top-level item: either the item from
            // _x____x_xx_xx__xxxx_x__(target), or a submenu that starts with that item.
            var items = new List<MenuItem>();
            // With no object here there is no history to read, so the else branch at the end adds
            // only the target item.
            var brain = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
            if (brain != null)
            {
                var history = brain.______xx_xxxx___xxxxxxxx();
                if (backward)
                {
                    // The list is reversed in place before use, so the entry taken first gets
                    // offset -1.
                    var entries = history.___xx_x_xx_xx_x_x_xx___;
                    entries.Reverse();
                    var historyItems = new List<MenuItem>();
                    // Offsets run -1, -2, -3 for the first, second and third entries in reversed
                    // order, and that number is what a click passes as the step count.
                    int offset = -1;
                    foreach (var entry in entries)
                    {
                        // The offset is copied to a local inside the loop so that each Clicked
                        // lambda captures its own value rather than the changing loop counter.
                        int steps = offset;
                        string name = entry.______x_x___x__x__x__x__;
                        var historyItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", "\u0093ô\u001Cå²"), new string[] { name }));
                        historyItem.Clicked += (sender, args) =>
                        {
                            // After the step call the static object is read again, so the
                            // notification is built from the state after the move and not from the
                            // object captured earlier.
                            brain.___x__x___x__xx____x___x(steps);
                            var current = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
                            var notification = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", "ç,\u001A\u009Fn÷`"),
                                    new string[] { steps == -1 ? name : (-steps).ToString() + _xxxxxx__xx_x__xxxx_xx("\u0003KRLV)#'", "IÆ\u0094~J.ßg") }),
                                current._xx__x___x__x__xx____x_,
                                current.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_,
                                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Navigation,
                                WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.None);
                            // The finished notification is handed to _xx__x_x__x___x_xx__xx once
                            // per click, after navigation has already happened.
                            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(notification);
                        };
                        historyItems.Add(historyItem);
                        offset--;
                    }
                    // Zero or one history item does not justify a submenu, so only the target item
                    // is added.
                    if (historyItems.Count <= 1)
                    {
                        items.Add(_x____x_xx_xx__xxxx_x__(target));
                    }
                    else
                    {
                        var historyMenu = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("Gtvj\u0008xZ_-", ""), 0, false));
                        items.Add(historyMenu);
                        historyMenu.SubMenu = new _xx_x_xxx_xx_x_x____();
                        historyMenu.SubMenu.Items.Add(_x____x_xx_xx__xxxx_x__(target));
                        // The loop starts at 1, so the item for offset -1 is never added and the
                        // target item takes the first row; with three entries the submenu holds
                        // the target item and then the items for -2 and -3.
                        for (int i = 1; i < historyItems.Count; i++)
                        {
                            historyMenu.SubMenu.Items.Add(historyItems[i]);
                        }
                    }
                }
                else
                {
                    // The forward branch keeps the list's own order and counts upward from 1.
                    var entries = history.___xx__xxxxx_xx_x__x_;
                    var historyItems = new List<MenuItem>();
                    int offset = 1;
                    foreach (var entry in entries)
                    {
                        string name = entry.______x_x___x__x__x__x__;
                        var historyItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("i^UR'#0u'\r\u0019\u0003P×é÷õ", ""), new string[] { name }));
                        // As in the backward branch, each lambda needs its own copy of the offset.
                        int steps = offset;
                        historyItem.Clicked += (sender, args) =>
                        {
                            brain.___x__x___x__xx____x___x(steps);
                            var current = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
                            var notification = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("úÛ¶¿²½\u0084Æª\u0092\u0094q\"A\u007FEG", "\u0008\u008A(üB%V"),
                                    new string[] { steps == 1 ? name : steps.ToString() + _xxxxxx__xx_x__xxxx_xx("H\u000E\u0015\tíäüê", "-²z\u000E") }),
                                current._xx__x___x__x__xx____x_,
                                current.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_,
                                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Navigation,
                                WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.None);
                            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(notification);
                        };
                        historyItems.Add(historyItem);
                        offset++;
                    }
                    // The layout rules match the backward branch: at most one item gives only the
                    // target item; otherwise the target item comes first and history index 0 is
                    // skipped.
                    if (historyItems.Count <= 1)
                    {
                        items.Add(_x____x_xx_xx__xxxx_x__(target));
                    }
                    else
                    {
                        var historyMenu = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", ""), 0, false));
                        items.Add(historyMenu);
                        historyMenu.SubMenu = new _xx_x_xxx_xx_x_x____();
                        historyMenu.SubMenu.Items.Add(_x____x_xx_xx__xxxx_x__(target));
                        for (int i = 1; i < historyItems.Count; i++)
                        {
                            historyMenu.SubMenu.Items.Add(historyItems[i]);
                        }
                    }
                }
            }
            else
                items.Add(_x____x_xx_xx__xxxx_x__(target));

            return items;
        }

        /// <summary>
        /// загрузить список окон и добавить пункты работы с ними
        /// </summary>
        /// <returns></returns>
        private static List<MenuItem> __x__x__xxxx__x__x____()
        {
            // Each window gets one checkable item, and only the one equal to
            // _xx_x_xx_xx_xxx_xxxx___ is checked when the list is built.
            var items = new List<MenuItem>();
            foreach (var window in __xxxx_xxxx___x__xxx_xx_.____xxxx_x_xx______x__xx)
            {
                var windowItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(window.__x_x__xxxx_x__xxxxx._x_x_x__xx_x____x_xxxx__.__x____x__x_x_x__xxx__xx, false);
                windowItem.Clicked += (sender, args) =>
                {
                    // Clicking calls Present on the window that the lambda captured for that item.
                    window.Present();
                };
                windowItem.Checked = window == __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___;
                items.Add(windowItem);
            }
            return items;
        }

        /// <summary>
        /// загрузить список вкладок и добавить пункты работы с ними
        /// </summary>
        /// <returns></returns>
        private static List<MenuItem> ___x_x__x_xx___x_x_xxxxx()
        {
            var items = new List<MenuItem>();
            // With no current window an empty list is returned, so callers must handle an empty
            // result.
            if (__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ == null) return items;
            // The window is captured once, so every tab handler below changes this window even if
            // the current window changes later.
            var window = __xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___;
            foreach (var tab in window.__x_x__xxxx_x__xxxxx._x_x_xxxxxx__xxx___x_.___xxx_x_xxxxxx_xx_x_xx)
            {
              var tabItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(tab.__x____x__x_x_x__xxx__xx, false);
              tabItem.Clicked += (sender, args) =>
                        {
                            window.__x_x__xxxx_x__xxxxx._x_x_x__xx_x____x_xxxx__ = tab;
                        };
              tabItem.Checked = tab == window.__x_x__xxxx_x__xxxxx._x_x_x__xx_x____x_xxxx__;
              items.Add(tabItem);
            }
            return items;
        }

        /// <summary>
        /// The label is built before the null check, so a missing object still costs a lookup but
        /// returns null and no item.
        /// </summary>
        private static MenuItem ___x__x_xxxxx__x__x___x(_x_x________xx_xx_xxxx_ target)
        {
            var brain = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
            var menuItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("hI]Oo\u001B. 8\09\u0017\tïõúæ", "Ä6þ+\u0096EÈóOk\u008B}d\u008A*[r)\u001A!o\u0096®A"), 0, false));
            if (brain == null) return null;
            menuItem.SubMenu = new _xx_x_xxx_xx_x_x____();

            // When this static flag is set the item is returned with an empty submenu, and no
            // infos are loaded.
            if (__x__xxxx_xxx_x____xx_x_._____x_xxx___x_x__xxxx__) return menuItem;

            var brainInfos = brain.____x_x___x_x_______xxx();
            // The infos are sorted by Name with the default string comparer, so the menu order
            // does not depend on the order the call returned them in.
            brainInfos = brainInfos.OrderBy(info => info.Name).ToArray();

            // An empty array gives one greyed-out item, so the submenu is never empty in this
            // path.
            if (brainInfos.Length == 0)
            {
                var emptyItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("í£½»©\u0096Ç¾\u0098\u00ADg{q\u007FpL@XL1?", "0£é\u0002pùÇV%"), 0, false));
                emptyItem.Sensitive = false;
                menuItem.SubMenu.Items.Add(emptyItem);
            }
            else
            {
                foreach (var info in brainInfos)
                {
                    var brainItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(info.Name, false);
                    // An item is checked only when the current object exists and its id equals the
                    // info's Id; otherwise every item stays unchecked.
                    if (__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._x_xx___x_x_xx_xxx_xxxxx._x___xx_xxxxxxxx_xx_x != null
                        && info.Id == __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._x_xx___x_x_xx_xxx_xxxxx._x___xx_xxxxxxxx_xx_x._xx_xx__xx_xxx_________)
                    {
                        brainItem.Checked = true;
                    }
                    brainItem.Clicked += (sender, args) =>
                    {
                        // The value returned for the clicked info is passed straight to
                        // ___xx___x_x___x___xx__ on the same static holder.
                        var opened = brain.___xxxxxx_xx__x_xxx___xx(info);
                        __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._x_xx___x_x_xx_xxx_xxxxx.___xx___x_x___x___xx__(opened);
                    };
                    menuItem.SubMenu.Items.Add(brainItem);
                }
            }
            return menuItem;
        }

        /// <summary>
        /// Returns null when the shared object or its nested property is missing. It returns an
        /// empty submenu when the static flag is set; otherwise it fills the submenu with nested
        /// entries.
        /// </summary>
        private static MenuItem __x_x___x_xx_x___xx__x_x(_x_x________xx_xx_xxxx_ target, _x____xx_xxx__x_xxx____ kind)
        {
            var brain = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;

            // Only this one kind value counts as the default case; every other kind takes the
            // non-default path with exclusions and a manage item.
            bool isDefault = kind == _x____xx_xxx__x_xxx____.___x__x_xxx___xx_xxxx_xx;

            var menuItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                                                            isDefault
                                                                            ? _xxxxxx__xx_x__xxxx_xx("×ôÏÄÑÙÚë\u0098»µ\u0094\u008F\u0087\u0082ÓWicv@KJb\\#", "\u009BCäÐnÏ¯óäQ^\u008Dd\u000F")
                                                                            : _xxxxxx__xx_x__xxxx_xx("½\u0092\u0090s#@zEZ", ""),
                                                                    0, false));
            if (brain == null || brain._xx__x__xxxxxxxx___xx.__xx_xx_xx_____x______x_ == null) return null;
            menuItem.SubMenu = new _xx_x_xxx_xx_x_x____();

            if (__x__xxxx_xxx_x____xx_x_._____x_xxx___x_x__xxxx__) return menuItem;

            // In the default case nothing is excluded; otherwise the Ids of the items returned by
            // _x_xxx___x____x_x_x__ for the current id are passed on and left out of the tree.
            List<Guid> excludedIds = isDefault
                ? new List<Guid>()
                : brain._x_xxx___x____x_x_x__(__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___.__xx_xx_xx_____x______x_.Id, false, true)
                    .Data._x_____xxx__xx_x_x_x___.Select(item => item.Id).ToList();

            // Edit permission is checked once while the menu is built; the manage item is only
            // enabled or disabled from this result, and clicking does not check it again.
            bool canEdit = brain._xx_xx_______x_x_xxx__x_(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Edit, __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___.__xx_xx_xx_____x______x_.Id);

            var entries = brain._____x_x__x___xxx____x__();
            if (!isDefault)
            {
                var manageItem = new MenuItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", ".\u008C\u0084ñ¡V"), 0, false));
                if (canEdit)
                {
                    manageItem.Clicked += (sender, args) =>
                    {
                        // If this static flag is false, a message built from two texts is shown
                        // and the dialog is not opened.
                        if (!_xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx)
                        {
                            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("", "{>5\u0003{\u00A0Z "), 0, false),
                                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("-\0\u001CåÂêüèÊÅß\u0096ë¿½±¨£\u0087\u0094£\u009Fa~]ur[_", "î1Oû57\u008E"), 0, false));
                            return;
                        }

                        // The dialog is built with the nested object's Id and the Manage and
                        // Pinned values, and then _xx_x_x_x__xx_xxx__x_xx_ is called on it.
                        var dialog = new ___x_xxxxxxx___xxxx_x_xx(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x,
                            brain._xx__x__xxxxxxxx___xx.__xx_xx_xx_____x______x_.Id,
                            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_x__x___x__x_x___x_x.Manage,
                            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx___xxx_xxxx__xxxx_x.Pinned);
                        dialog._xx_x_x_x__xx_xxx__x_xx_();
                    };
                }
                else
                {
                    manageItem.Sensitive = false;
                }
                menuItem.SubMenu.Items.Add(manageItem);

                // The extra item from _x__xx_xxx_xx_____xx__ follows the manage item only when
                // there are entries after it.
                if (entries._x_x___x__x_x____x_x_ > 0)
                {
                    menuItem.SubMenu.Items.Add(_x__xx_xxx_xx_____xx__());
                }
            }

            // When the entry count exceeds _xx_xxx_xxx__xx_x_x_x_, a greyed-out label formatted
            // with both numbers is added; with a limit of 100 and 250 entries, the format gets 100
            // and 250.
            if (entries._x_x___x__x_x____x_x_ > _xx_xxx_xxx__xx_x_x_x_)
            {
                var countItem = new MenuItem();
                countItem.Sensitive = false;
                countItem.Label = string.Format(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_xxxxxx__xx_x__xxxx_xx("\u0008) )\0\u000F\nX9íøâõÁÞÇÛÛ\u008E«©\u0099²\u0089\u0098\u009A\u008FLlEyxU", "ÚóªË\u001E\u001A.a"), 0, false),
                                                _xx_xxx_xxx__xx_x_x_x_,
                                                entries._x_x___x__x_x____x_x_);
                menuItem.SubMenu.Items.Add(countItem);
            }

            // The default case starts the tree from a nullable Guid; the other case starts from
            // the Id of a different nested object.
            Guid? rootId = isDefault
                ? brain._xx__x__xxxxxxxx___xx.__x__xx_xxx___x_xxx_x_x_
                : brain._xx__x__xxxxxxxx___xx._x_xx_x_x_x___xxx___x___.Id;
            // A preselected id exists only in the default case; otherwise null is passed.
            Guid? selectedId = isDefault ? brain._xx__x__xxxxxxxx___xx.__xxx__x_x__xx____x____x : null;

            // The nested entries are added to the submenu starting at depth 0, leaving out
            // excluded ids, with the final flag false.
            _x__xxxx__x_x_xx_xxxxxx_(menuItem, entries._xx_x___xx_xxxxx_xx.__xxx____x____xxxx_x__x_, 0, excludedIds, rootId, selectedId, false);
            return menuItem;
        }
    }
}
